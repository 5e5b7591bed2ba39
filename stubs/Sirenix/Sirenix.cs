// Stand-in for the Odin serializer (Sirenix): its field attribute and the list helper the game
// calls. Nothing is serialised.
using System;
using System.Collections.Generic;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute { }
}

namespace Sirenix.Utilities
{
    public static class ListExtensions
    {
        public static bool IsNullOrEmpty<T>(this IList<T> list) => list == null || list.Count == 0;
    }
}
