/*
 * Two IAudioAsset structs supply an AudioClip through GetClip. AudioAsset returns its one
 * serialized clip, while AudioAssetRandom picks from its serialized list on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.Serialization;

namespace KitchenData
{
    public struct AudioAsset : IAudioAsset
    {
        [OdinSerialize]
        AudioClip Clip;

        public AudioClip GetClip
        {
            get
            {
                return Clip;
            }
        }

    }

    public struct AudioAssetRandom : IAudioAsset
    {
        [OdinSerialize]
        List<AudioClip> Clips;

        public AudioClip GetClip
        {
            get
            {
                // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count
                // - 1.
                return Clips[UnityEngine.Random.Range(0, Clips.Count)];
            }
        }
    }
}
