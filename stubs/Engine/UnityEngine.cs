// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that the
// game calls, so its scripts run without the engine. Whoever plays the host (the example, a test)
// drives it: it sets Time and sends the engine's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log }

    public static class Application
    {
        /// <summary>Raised for every message that Debug logs: the text, its stack trace and level.</summary>
        public static event Action<string, string, LogType> logMessageReceived;

        internal static void Report(object message, LogType type)
        {
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(message);
            // Listeners always get an empty stack trace here, where Unity passes the captured one.
            logMessageReceived?.Invoke(message?.ToString(), "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Report(message, LogType.Log);
        public static void LogWarning(object message) => Application.Report(message, LogType.Warning);
        public static void LogError(object message) => Application.Report(message, LogType.Error);
    }

    public static class Time
    {
        /// <summary>Seconds since the start and since the last frame; the host advances them.</summary>
        public static float time { get; set; }
        public static float deltaTime { get; set; }
    }

    public static class Random
    {
        public static float value => (float)System.Random.Shared.NextDouble();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => min < max ? System.Random.Shared.Next(min, max) : min;
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Components print at full precision here; Unity rounds them to a fixed number of
        /// decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Rotates the point: p + 2w(q × p) + 2q × (q × p).</summary>
        public static Vector3 operator *(Quaternion q, Vector3 p)
        {
            Vector3 t = Cross(q, p) * 2;
            return p + t * q.w + Cross(q, t);
        }

        static Vector3 Cross(Quaternion q, Vector3 v) =>
            new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
        public bool Contains(Vector3 p) =>
            p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public struct Color { }

    public class Texture2D { }

    public class AudioClip { }

    public class ScriptableObject { }

    public class GameObject
    {
        /// <summary>
        /// A new GameObject starts with no components in this stub, where Unity always gives it a
        /// Transform.
        /// </summary>
        readonly List<Component> Components = new List<Component>();
        public int layer;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        /// <summary>Calls the named method without parameters, public or not, on every component that has it.</summary>
        public void SendMessage(string methodName)
        {
            // A message no component handles is dropped silently here; Unity by default logs an
            // error for a missing receiver.
            foreach (Component component in Components.ToArray())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(component, null);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, as nothing advances playback here; in Unity it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    /// <summary>
    /// Plays named states. The controller's states are set by whoever builds the scene.
    /// </summary>
    public class Animator : Component
    {
        public List<string> States = new List<string>();
        public int CurrentState { get; private set; }

        /// <summary>
        /// These hashes differ from Unity's for the same name, so they only match other hashes made
        /// by this stub.
        /// </summary>
        public static int StringToHash(string name) => name.Aggregate(17, (hash, c) => hash * 31 + c);
        public bool HasState(int layerIndex, int stateID) => States.Any(s => StringToHash(s) == stateID);
        public void Play(int stateNameHash) => CurrentState = stateNameHash;
        public void Update(float deltaTime) { }
    }

    /// <summary>
    /// Layers are project settings: ProjectSettings/Layers.txt, one "index name" line per layer.
    /// </summary>
    public static class LayerMask
    {
        static readonly Dictionary<string, int> Layers = File
            .ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt"))
            .Where(line => line.Length > 0 && char.IsDigit(line[0]))
            .Select(line => line.Split(' ', 2))
            .ToDictionary(parts => parts[1], parts => int.Parse(parts[0]));

        public static int NameToLayer(string layerName) => Layers.TryGetValue(layerName, out int layer) ? layer : -1;

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
