// Stand-in for the Unity engine, which cannot run here: the host's part, frames and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>Runs the scene's frames. No gravity, no collisions, no drawing.</summary>
public static class Engine
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static readonly List<GameObject> objects = new();
    static readonly Dictionary<IEnumerator, float> routines = new();

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Each("Start");
        Each("FixedUpdate");
        foreach (var body in Components<Rigidbody2D>())
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        Each("Update");
        foreach (var routine in routines.Keys.ToList())
            if ((routines[routine] -= Time.deltaTime) <= 0) Advance(routine);
        foreach (var system in Components<ParticleSystem>())
            system.Age(Time.deltaTime);
        Each("LateUpdate");
    }

    /// <summary>Frames of 1/60 s for the given seconds.</summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1 / 60f);
    }

    /// <summary>Empties the scene and sets time back.</summary>
    public static void Clear()
    {
        objects.Clear();
        routines.Clear();
        Time.timeScale = 1;
        Time.deltaTime = 0;
    }

    /// <summary>A UnityEvent field of a component, to wire as the inspector does.</summary>
    public static Events.UnityEvent Event(Component component, string field) => (Events.UnityEvent)component.GetType().GetField(field, Members).GetValue(component);

    internal static List<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

    internal static void Call(object target, string method) => target.GetType().GetMethod(method, Members, Type.EmptyTypes)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

    internal static void Advance(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext()) routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
    }

    /// <summary>Start runs once, before a behaviour's first update; only active, enabled behaviours take part.</summary>
    static void Each(string method)
    {
        foreach (var behaviour in Components<MonoBehaviour>())
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started == (method != "Start"))
            {
                behaviour.started = true;
                Call(behaviour, method);
            }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}
