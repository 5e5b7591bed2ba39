/*
 * Pairs one IUnlockSelector with one IUnlockCondition as plain public fields.
 */
namespace KitchenData
{
    public struct ConditionalOptions
    {
        public IUnlockSelector Selector;
        public IUnlockCondition Condition;
    }
}
