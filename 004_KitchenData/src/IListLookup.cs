/*
 * Read-only key and value pair, typed generically for lookup entries held in lists.
 */
namespace KitchenData
{
    public interface IListLookup<TKey, TValue>
    {
        TKey Key { get; }

        TValue Value { get; }
    }
}
