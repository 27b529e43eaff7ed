// A stand-in for the Unity engine: only the members that the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Destroys only MonoBehaviours, and at once, whereas Unity accepts any Object and destroys it
    /// after the current frame's update.
    /// </summary>
    public static void Destroy(Object obj) => ((MonoBehaviour)obj).Remove();
}

public class GameObject : Object
{
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public void SetActive(bool value)
    {
        activeSelf = value;
        Refresh();
    }

    internal void Refresh()
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Sync();
        foreach (var child in transform.children.ToArray()) child.gameObject.Refresh();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Sync();
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    public Vector3 position;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent { get; private set; }
    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
        gameObject.Refresh();
    }
}

public class MonoBehaviour : Component
{
    static readonly List<MonoBehaviour> all = new();
    readonly List<IEnumerator> routines = new();
    bool isEnabled = true, awoken, live, started, destroyed;

    public MonoBehaviour() => all.Add(this);

    public bool enabled
    {
        get => isEnabled;
        set { isEnabled = value; Sync(); }
    }

    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(IEnumerator routine)
    {
        // Every yield waits exactly one Tick, whatever it yields, whereas Unity honours waits such
        // as WaitForSeconds.
        if (routine.MoveNext()) routines.Add(routine);
    }

    public void StopAllCoroutines() => routines.Clear();

    public static implicit operator bool(MonoBehaviour behaviour) => behaviour is { destroyed: false };

    internal void Sync()
    {
        var active = !destroyed && gameObject.activeInHierarchy;
        if (active && !awoken)
        {
            awoken = true;
            Call("Awake");
        }
        if (!active) routines.Clear();
        var now = isEnabled && active;
        if (now == live) return;
        live = now;
        Call(now ? "OnEnable" : "OnDisable");
    }

    internal void Remove()
    {
        gameObject.components.Remove(this);
        destroyed = true;
        Sync();
    }

    internal static void Frame()
    {
        foreach (var behaviour in all.Where(b => b.live && !b.started).ToArray())
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in all.ToArray())
            foreach (var routine in behaviour.routines.ToArray())
                if (behaviour.routines.Contains(routine) && !routine.MoveNext()) behaviour.routines.Remove(routine);
    }

    /// <summary>
    /// Finds only non-public message methods, whereas Unity calls public ones too.
    /// </summary>
    void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public static class Engine
{
    public static void Tick(float seconds)
    {
        Time.time += seconds;
        SceneManagement.SceneManager.Advance();
        MonoBehaviour.Frame();
    }
}

public static class Time { public static float time; }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public struct Color
{
    public float a;

    /// <summary>
    /// Only alpha is kept, whereas Unity's Color also stores red, green and blue.
    /// </summary>
    public Color(float r, float g, float b, float a) => this.a = a;
}

public struct Keyframe
{
    public float time, value;

    public Keyframe(float time, float value) => (this.time, this.value) = (time, value);
}

public class AnimationCurve
{
    readonly Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys) => this.keys = keys.OrderBy(k => k.time).ToArray();

    /// <summary>
    /// Interpolates linearly between keys, whereas Unity's curve is a smooth Hermite spline through
    /// them.
    /// </summary>
    public float Evaluate(float time)
    {
        if (time <= keys[0].time) return keys[0].value;
        for (int i = 1; i < keys.Length; i++)
            if (time <= keys[i].time)
                return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
        return keys[keys.Length - 1].value;
    }
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }

public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";

    /// <summary>
    /// Values live as key=value lines in the file at path and are reread on each call, whereas
    /// Unity keeps them in platform storage.
    /// </summary>
    static Dictionary<string, int> Read() => File.Exists(path)
        ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var value) ? value : defaultValue;

    public static void SetInt(string key, int value)
    {
        var values = Read();
        values[key] = value;
        File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }
}

public static class QualitySettings
{
    static int level;
    public static void SetQualityLevel(int index) => level = index;
    public static int GetQualityLevel() => level;
}

/// <summary>
/// Prints the URL instead of opening it.
/// </summary>
public static class Application { public static void OpenURL(string url) => Console.WriteLine(url); }

public class AsyncOperation
{
    public float progress;
    public bool isDone;
    internal string scene;
}

public class Sprite : Object { }

public class AudioSource : Component { public bool mute; }
