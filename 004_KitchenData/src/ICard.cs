/*
 * Read-only card contract: display texts, an Unlock reward level, a numeric ID, a CardType, a
 * colour and an icon given as a string.
 */
using UnityEngine;

namespace KitchenData
{
    public interface ICard
    {
        string Name { get; }

        string FlavourText { get; }

        string Description { get; }

        Unlock.RewardLevel ExpReward { get; }

        int CardID { get; }

        CardType CardType { get; }

        Color Colour { get; }

        string Icon { get; }
    }
}
