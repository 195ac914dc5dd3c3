// Stands in for the Unity engine and its Android bridge, printing each call to Java: only what
// the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum RuntimePlatform { LinuxPlayer, Android }
public enum RigidbodyConstraints2D { None, FreezeAll }
public enum ForceMode2D { Impulse }
public delegate void AndroidJavaRunnable();

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Random
{
    static System.Random generator = new();
    public static float Range(float min, float max) => min + generator.NextSingle() * (max - min);
}

public static class Time
{
    public static float deltaTime;
}

public static class Screen
{
    public static int width = 800, height = 600;
}

public static class Application
{
    public static RuntimePlatform platform;
}

// Button 0, set by the host once a frame; Down and Up are that frame's edges.
public static class Input
{
    static bool held, wasHeld;
    public static Vector3 mousePosition;
    public static void SetMouse(Vector3 position, bool buttonHeld)
    {
        mousePosition = position;
        wasHeld = held;
        held = buttonHeld;
    }
    public static bool GetMouseButtonDown(int button) => held && !wasHeld;
    public static bool GetMouseButtonUp(int button) => wasHeld && !held;
}

// An orthographic camera of size 5, centred on the screen.
public class Camera
{
    public static Camera main = new();
    public Vector3 ScreenToWorldPoint(Vector3 p) =>
        new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0) / (Screen.height / 10f);
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion rotation = default)
    {
        GameObject clone = new GameObject(original.name + "(Clone)");
        clone.transform.position = position ?? original.transform.position;
        foreach (Component component in original.components)
        {
            // This is a shallow copy that keeps the started flag and sends no OnEnable, whereas
            // Unity deep-copies serialized fields and gives the clone its own OnEnable and Start.
            Component copy = (Component)component.MemberwiseClone();
            copy.gameObject = clone;
            clone.components.Add(copy);
        }
        foreach (Transform child in original.transform.children)
        {
            Instantiate(child.gameObject).transform.SetParent(clone.transform);
        }
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    internal List<Transform> children = new();
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// The child joins the new parent's list but stays in any old parent's list and keeps its
    /// position, whereas Unity moves it to the new parent.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

// Mass 1: an impulse adds itself to the velocity.
public class Rigidbody2D : Component
{
    public RigidbodyConstraints2D constraints;
    public bool simulated = true;
    public Vector2 velocity;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public class MonoBehaviour : Component
{
    internal bool started;

    /// <summary>
    /// Only non-public methods are found, so a public Start or Update is never called, unlike
    /// Unity, which calls them whatever their access.
    /// </summary>
    internal object Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);

    // Runs the coroutine up to its first yield; nothing resumes it.
    public void StartCoroutine(string methodName) => ((IEnumerator)Send(methodName)).MoveNext();
}

public class GameObject : Object
{
    public string name;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Send("OnEnable");
        return component;
    }

    /// <summary>
    /// This only sets the flag; Unity would also send OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

// The engine's loop, run by the host: all of a frame's first Starts, then its Updates.
public static class Engine
{
    public static List<GameObject> objects = new();

    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        behaviours.ForEach(b => b.Send("Update"));
    }
}

public class AndroidJavaObject(string name)
{
    public override string ToString() => name;
    public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(name + "." + fieldName);
    public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

    public void Call(string methodName, params object[] args)
    {
        Console.WriteLine($"Java: {name}.{methodName}({string.Join(", ", args)})");
        if (methodName == "runOnUiThread")
        {
            ((AndroidJavaRunnable)args[0])();
        }
    }
}

public class AndroidJavaClass(string className) : AndroidJavaObject(className);
