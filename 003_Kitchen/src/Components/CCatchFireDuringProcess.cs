using Unity.Entities;

namespace Kitchen;

/// <summary>
/// Chances per second of catching fire while processing; a Process of 0 matches any process.
/// </summary>
public struct CCatchFireDuringProcess : IComponentData
{
    public int Process;
    public float Probability;
    public float BadProbability;
}
