// Stand-in for the xNode editor graph library (XNode): the game only imports its namespace.
namespace XNode
{
    internal static class Namespace { }
}
