namespace Kitchen
{
    /// <summary>
    /// IDs of game data that the code refers to by name.
    /// </summary>
    public static class AssetReference
    {
        public const int SharpKnife = 1030;
    }
}
