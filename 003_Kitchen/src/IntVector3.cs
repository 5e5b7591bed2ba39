using System;
using UnityEngine;

namespace Kitchen;

/// <summary>
/// A tile position: a world position rounded to whole units.
/// </summary>
public record struct IntVector3(int x, int y, int z)
{
    public static implicit operator IntVector3(Vector3 v) =>
        new IntVector3((int)MathF.Round(v.x), (int)MathF.Round(v.y), (int)MathF.Round(v.z));

    public static explicit operator IntVector3(CPosition c) => c.Position;
}
