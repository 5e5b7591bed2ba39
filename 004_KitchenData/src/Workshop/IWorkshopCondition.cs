namespace KitchenData.Workshop
{
    /// <summary>
    /// A condition of a workshop recipe, on single inputs or on all of them.
    /// </summary>
    public interface IWorkshopCondition
    {
    }
}
