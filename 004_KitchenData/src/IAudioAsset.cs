/*
 * Exposes a single read-only AudioClip through the GetClip property.
 */
using UnityEngine;

namespace KitchenData
{
    public interface IAudioAsset
    {
        AudioClip GetClip { get; }
    }
}
