/*
 * Shows a dish's name and a five-star difficulty rating on a linked view. UpdateView runs each
 * frame over entities that have both CLinkedView and CDishInfo, and sends the dish id to the
 * linked view as ViewData. UpdateData looks that id up in GameData. If the dish is found, it
 * writes the localised title and the star string; if not, it shows "?" and blanks the difficulty.
 */
using System;
using System.Text;
using Kitchen.Components;
using KitchenData;
using MessagePack;
using TMPro;
using Unity.Collections;
using Unity.Entities;
using UnityEngine;

namespace Kitchen
{
    [Serializable]
    public class DishIndicatorView : UpdatableObjectView<DishIndicatorView.ViewData>
    {
        [Header("References")]
        [SerializeField] TextMeshPro Title;
        [SerializeField] TextMeshPro Difficulty;

        protected override void UpdateData(ViewData view_data)
        {
            if (GameData.Main.TryGet(view_data.Dish, out Dish recipe, warn_if_fail: false))
            {
                Title.text = recipe.Name;
                // The difficulty value sets how many of the five stars are lit, so a difficulty of
                // 3 gives three normal stars followed by two blacked-out ones.
                Difficulty.text = GetInfoIconString("INFO_RECIPE_DIFFICULTY", "star", recipe.RecipeDifficulty());
            } else
            {
                Title.text = "?";
                Difficulty.text = "";
            }
        }
        string GetInfoIconString(string type, string icon, int count)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<nobr>");
            builder.Append(GameData.Main.GlobalLocalisation[type]);
            builder.Append(" <cspace=0.2em>");
            // Exactly five sprites are always emitted, so a count of 0 or less gives five dark
            // stars and any count of 5 or more gives five lit ones.
            for (int i = 0; i < 5; i++)
            {
                // Any sprite whose index has reached the count is tinted black; with count 2,
                // indices 0 and 1 stay plain and 2 to 4 turn black.
                builder.Append($"<sprite name=\"{icon}\" {((count <= i) ? "color=#000000" : "")}>");
            }
            builder.Append("</cspace></nobr>");
            return builder.ToString();
        }

        [Serializable]
        [MessagePackObject(false)]
        public struct ViewData : IViewData.ICheckForChanges<ViewData>
        {
            [Key(0)] public int Dish;

            /// <summary>
            /// Only the dish id is compared, so the view is treated as changed only when a
            /// different dish is assigned.
            /// </summary>
            public bool IsChangedFrom(ViewData check) => Dish != check.Dish;
        }

        public class UpdateView : IncrementalViewSystemBase<ViewData>
        {
            protected override void OnUpdate()
            {
                Entities
                    .WithoutBurst()
                    .ForEach((Entity entity, int entityInQueryIndex, in CLinkedView linked_view, in CDishInfo info) =>
                {
                    SendUpdate(linked_view, new ViewData() { Dish = info.Dish });
                }).Run();
            }
        }
    }
}
