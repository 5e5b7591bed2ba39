using UnityEngine;

namespace KitchenData
{
    /// <summary>
    /// The base of every piece of game data. Defaults are set when the object is made; SetupForGame
    /// runs when the object is handed to GameData, before play.
    /// </summary>
    public abstract class GameDataObject : ScriptableObject
    {
        public int ID;

        protected GameDataObject()
        {
            InitialiseDefaults();
        }

        protected virtual void InitialiseDefaults()
        {
        }

        public virtual void SetupForGame()
        {
        }
    }
}
