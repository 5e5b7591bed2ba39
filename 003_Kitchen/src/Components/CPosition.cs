using Unity.Entities;
using UnityEngine;

namespace Kitchen;

/// <summary>
/// Where an entity stands and which way it faces. ForceSnap puts the entity at Position at once
/// instead of moving it there.
/// </summary>
public struct CPosition : IComponentData
{
    public Vector3 Position;
    public Quaternion Rotation;
    public bool ForceSnap;

    public CPosition(Vector3 position)
    {
        Position = position;
        Rotation = Quaternion.identity;
        ForceSnap = false;
    }

    /// <summary>
    /// The offset from Position to the point this far ahead of the entity.
    /// </summary>
    public Vector3 Forward(float distance) => Rotation * Vector3.forward * distance;

    public static implicit operator Vector3(CPosition c) => c.Position;
}
