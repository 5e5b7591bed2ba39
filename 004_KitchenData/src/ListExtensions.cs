using System.Collections.Generic;

namespace KitchenData
{
    public static class ListExtensions
    {
        /// <summary>
        /// A uniformly random element; the list must not be empty.
        /// </summary>
        public static T Random<T>(this IList<T> list) => list[UnityEngine.Random.Range(0, list.Count)];
    }
}
