using System.Collections.Generic;

namespace KitchenData
{
    public static class LookupHelpers
    {
        /// <summary>
        /// Try to get a value from a list with a particular key.
        /// </summary>
        /// <param name="list">List with the lookups in it.</param>
        /// <param name="key">Key to lookup.</param>
        /// <param name="value">Value for key if found.</param>
        /// <returns>Whether or not the key has an associated value.</returns>
        public static bool TryGet<T, TKey, TValue>(List<T> list, TKey key, out TValue value)
            where T : IListLookup<TKey, TValue>
        {
            // This is a linear scan that stops at the first key match, so later duplicates are
            // never returned.
            foreach (var item in list)
            {
                if (EqualityComparer<TKey>.Default.Equals(item.Key, key))
                {
                    value = item.Value;
                    return true;
                }
            }
            // On a miss, value is the type default, such as null or zero.
            value = default;
            return false;
        }
    }
}
