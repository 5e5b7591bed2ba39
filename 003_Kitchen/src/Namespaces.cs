// Namespaces that the systems import without using a type from them.
namespace Controllers
{
    internal static class Namespace
    {
    }
}

namespace KitchenMods
{
    internal static class Namespace
    {
    }
}
