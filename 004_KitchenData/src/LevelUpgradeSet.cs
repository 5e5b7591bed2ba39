/*
 * ScriptableObject asset, created from the Kitchen/Upgrades/Level Set menu, that holds a list of
 * LevelUpgrade entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace KitchenData
{
    [CreateAssetMenu(fileName = "LevelUpgradeSet", menuName = "Kitchen/Upgrades/Level Set")]
    public class LevelUpgradeSet : GameDataObject
    {

        public List<LevelUpgrade> Upgrades;
        protected override void InitialiseDefaults()
        {
            Upgrades = new List<LevelUpgrade>();
        }

        public override void SetupForGame()
        {
            // A loaded asset may carry a null list, so this lets callers iterate Upgrades without
            // checking for null.
            if (Upgrades == null)
            {
                Upgrades = new List<LevelUpgrade>();
            }
        }


    }
}
