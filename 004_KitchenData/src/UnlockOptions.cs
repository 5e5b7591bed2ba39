/*
 * The pair of Unlock choices that IUnlockSelector.GetOptions returns.
 */
namespace KitchenData
{
    public struct UnlockOptions
    {
        public Unlock Unlock1;

        public Unlock Unlock2;
    }
}
