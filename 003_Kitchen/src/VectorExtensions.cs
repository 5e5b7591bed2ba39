using System;
using UnityEngine;

namespace Kitchen;

public static class VectorExtensions
{
    /// <summary>
    /// The Chebyshev length: the largest of the absolute components.
    /// </summary>
    public static float Chebyshev(this Vector3 v) => MathF.Max(MathF.Abs(v.x), MathF.Max(MathF.Abs(v.y), MathF.Abs(v.z)));
}
