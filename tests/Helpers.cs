using System;
using System.Collections.Generic;
using System.Reflection;
using Unity.Entities;
using UnityEngine;
using Xunit;

// Game data, time and views are process-wide, as in the engine, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kitchen.Tests;

/// <summary>
/// A world for one test: entities go in, systems update, components are read back.
/// </summary>
public class TestWorld
{
    public readonly World World = new World("test");
    public EntityManager EM => World.EntityManager;

    public T Update<T>() where T : ComponentSystemBase
    {
        T system = World.GetOrCreateSystem<T>();
        system.Update();
        return system;
    }

    /// <summary>
    /// Makes an entity from component values, and from types for tags and buffers.
    /// </summary>
    public Entity Make(params object[] components)
    {
        Entity e = EM.CreateEntity();
        foreach (object c in components)
            Add(e, c);
        return e;
    }

    public void Add(Entity e, object c)
    {
        if (c is Type type)
            EM.AddComponent(e, type);
        else
            typeof(EntityManager).GetMethod("AddComponentData").MakeGenericMethod(c.GetType()).Invoke(EM, new[] { e, c });
    }

    public T Get<T>(Entity e) where T : struct, IComponentData => EM.GetComponentData<T>(e);
    public bool Has<T>(Entity e) => EM.HasComponent<T>(e);
    public void Set<T>(Entity e, T c) where T : struct, IComponentData => EM.SetComponentData(e, c);
}

public static class Scene
{
    /// <summary>
    /// Sets a serialised field, as the engine does when it loads a scene.
    /// </summary>
    public static T Wire<T>(T target, string field, object value)
    {
        object boxed = target;
        boxed.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(boxed, value);
        return (T)boxed;
    }
}

public sealed class LogCapture : IDisposable
{
    public readonly List<(string Text, LogType Type)> Messages = new List<(string, LogType)>();

    public LogCapture() => Application.logMessageReceived += OnLog;
    public void Dispose() => Application.logMessageReceived -= OnLog;
    void OnLog(string text, string stack, LogType type) => Messages.Add((text, type));
}
