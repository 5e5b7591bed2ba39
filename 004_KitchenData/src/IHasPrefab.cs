using UnityEngine;

namespace KitchenData
{
    /// <summary>
    /// Generic interface for any GDO that has a GameObject Prefab.
    /// </summary>
    public interface IHasPrefab
    {
        GameObject Prefab { get; }
    }
}
