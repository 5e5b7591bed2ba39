namespace Kitchen.Layouts
{
    /// <summary>
    /// The graph that a layout is generated from, as game data refers to it.
    /// </summary>
    public class LayoutGraph
    {
    }
}
