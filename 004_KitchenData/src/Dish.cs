namespace KitchenData
{
    public class Dish : GameDataObject
    {
        public string Name;

        /// <summary>
        /// Shown as stars, from 1 to 5.
        /// </summary>
        public int Difficulty;

        public int RecipeDifficulty() => Difficulty;
    }
}
