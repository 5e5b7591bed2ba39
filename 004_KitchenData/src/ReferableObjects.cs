/*
 * Holds shared game references, ranging from two ints and a layout graph to clips keyed by
 * SoundEvent, snapshot prefabs and an icon.
 */
using Kitchen.Layouts;
using UnityEngine;

namespace KitchenData
{
    public struct ReferableObjects
    {
        public int Menu;

        public int DefaultCustomers;

        public LayoutGraph FranchiseLayout;

        public Appliance DefaultProvider;

        /// <summary>
        /// Copying this struct copies only the dictionary reference, so every copy shares one
        /// dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<SoundEvent, IAudioAsset> Clips;

        public GameObject CosmeticHatSnapshotPrefab;

        public GameObject CosmeticBodySnapshotPrefab;

        public Texture2D BackIcon;
    }
}
