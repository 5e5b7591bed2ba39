/*
 * Extension method letting any GameObject have its layer field set by call.
 */
using UnityEngine;

namespace Kitchen
{
    public static class GameObjectExtensions
    {
        public static void SetLayer(this GameObject game_object, int layer)
        {
            game_object.layer = layer;
        }
    }
}
