namespace KitchenData
{
    /// <summary>
    /// A card that the player can unlock.
    /// </summary>
    public class Unlock : GameDataObject
    {
        /// <summary>
        /// The experience a card grants.
        /// </summary>
        public enum RewardLevel
        {
        }
    }
}
