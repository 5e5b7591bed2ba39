/*
 * Tutorial description text; TextArea gives it a multi-line text box in Unity's Inspector.
 */
using UnityEngine;

namespace KitchenData
{
    public struct TutorialDetails
    {
        [TextArea]
        public string Description;
    }
}
