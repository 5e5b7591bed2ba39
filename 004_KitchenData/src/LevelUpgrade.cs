namespace KitchenData
{
    /// <summary>
    /// One upgrade in a level upgrade set.
    /// </summary>
    public class LevelUpgrade
    {
    }
}
