namespace KitchenData
{
    /// <summary>
    /// Carries localisable text in and out of localised data.
    /// </summary>
    public class LocalisationContext
    {
    }
}
