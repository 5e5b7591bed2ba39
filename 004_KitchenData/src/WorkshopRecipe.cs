/*
 * Workshop recipe asset. IsSatisfied checks the input count, gives each individual condition a
 * distinct matching input by backtracking, and tests every group condition on the whole list. Only
 * then does it ask Output for the product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KitchenData.Workshop;

namespace KitchenData
{
    [CreateAssetMenu(fileName = "WorkshopRecipe", menuName = "Kitchen/Workshop/Recipe")]
    public class WorkshopRecipe : GameDataObject
    {
        public List<IWorkshopIndividualCondition> Conditions = new List<IWorkshopIndividualCondition>();
        public List<IWorkshopGroupCondition> GroupConditions = new List<IWorkshopGroupCondition>();
        public IWorkshopProduct Output;

        public bool IsSatisfied(List<Appliance> inputs, out Appliance output)
        {
            output = null;
            // There is one condition per input; this equal count lets the recursion stop once
            // every input is used.
            if (inputs.Count != Conditions.Count)
                return false;

            if (!IsSatisfied(inputs, Conditions, 0, 0))
                return false;
            if (!GroupConditions.TrueForAll(c => c.Matches(inputs)))
                return false;
            return Output.GetResult(inputs, out output);
        }

        /// <summary>
        /// The masks keep one bit per used condition and per used input. For conditions
        /// [FromList{A}, Always] with inputs [A, B], condition 0 takes A, the recursion gives B to
        /// Always, and every input is covered. Empty inputs return false.
        /// </summary>
        private bool IsSatisfied(List<Appliance> inputs, List<IWorkshopIndividualCondition> conditions, int condition_mask, int input_mask)
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                if (condition_mask.GetBit(i))
                    continue;
                for (int j = 0; j < inputs.Count; j++)
                {
                    if (input_mask.GetBit(j) || !conditions[i].Matches(inputs[j]))
                        continue;
                    // This match uses the last free input, so every condition and every input is
                    // now paired.
                    if (input_mask.CountBits() + 1 >= inputs.Count)
                        return true;
                    var new_condition_mask = condition_mask.SetBit(i);
                    var new_input_mask = input_mask.SetBit(j);
                    if (IsSatisfied(inputs, conditions, new_condition_mask, new_input_mask))
                        return true;
                }
            }
            return false;
        }

        protected override void InitialiseDefaults()
        {
        }
    }
    
}
