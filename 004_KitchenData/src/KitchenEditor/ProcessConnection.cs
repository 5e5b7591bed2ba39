namespace KitchenEditor
{
    /// <summary>
    /// An editor graph connection from the processes that make a result.
    /// </summary>
    public class ProcessConnection
    {
    }
}
