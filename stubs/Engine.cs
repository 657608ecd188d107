// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, input, audio, prefs.
// Not Unity's code; only the members that the game, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.0}, {y:0.0})";
}

// One angle about z, in degrees: all that a 2D game turns.
public struct Quaternion
{
    internal float angle;
    public static Quaternion identity => new Quaternion();
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };
}

public class Object
{
    public string name;
    internal bool destroyed;
    internal virtual bool Gone => destroyed;

    // As in the engine, a destroyed object is false and equals null.
    public static implicit operator bool(Object o) => o is not null && !o.Gone;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = Copy(original, null, null);
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    public static GameObject Instantiate(GameObject original, Transform parent) => Copy(original, parent, null);

    public static void Destroy(GameObject obj) => Host.doomed.Add(obj);

    // Clones the object with its children and components; fields that point into the original point into the clone.
    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
        var top = map == null;
        map ??= new();
        var clone = new GameObject(original.name + (top ? "(Clone)" : "")) { tag = original.tag };
        clone.SetActive(original.active);
        clone.transform.parent = parent;
        clone.transform.localPosition = original.transform.localPosition;
        clone.transform.rotation = original.transform.rotation;
        clone.transform.localScale = original.transform.localScale;
        map[original] = clone;
        map[original.transform] = clone.transform;
        foreach (var component in original.components.Skip(1))
        {
            var copy = (Component)component.MemberwiseClone();
            copy.gameObject = clone;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.started = false;
            }
            clone.components.Add(copy);
            map[component] = copy;
        }
        foreach (var child in original.transform.children.ToList())
        {
            Copy(child.gameObject, clone.transform, map);
        }
        if (top)
        {
            foreach (var script in map.Values.OfType<MonoBehaviour>())
            {
                foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(script) is Object[] array)
                    {
                        var items = (Object[])array.Clone();
                        for (var i = 0; i < items.Length; i++)
                        {
                            items[i] = Mapped(items[i]);
                        }
                        field.SetValue(script, items);
                    }
                    else if (field.GetValue(script) is Object o)
                    {
                        field.SetValue(script, Mapped(o));
                    }
                }
            }
        }
        return clone;

        Object Mapped(Object o) => o is not null && map.TryGetValue(o, out var mapped) ? mapped : o;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    bool activeSelf = true;
    internal List<Component> components = new();
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public GameObject gameObject => this;
    public bool active { get => activeSelf; set => activeSelf = value; }
    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    internal override bool Gone => gameObject.destroyed;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    public void Invoke(string methodName, float time) => Host.Schedule(this, time, () => Host.Call(this, methodName));

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Host.Schedule(this, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => StartCoroutine(routine));
        }
    }

    public static void print(object message) => Console.WriteLine(message);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// World position is the parent's plus the local one; rotation is the object's own.
public class Transform : Component
{
    Transform up;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Transform parent
    {
        get => up;
        set
        {
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => up is null ? localPosition : up.position + localPosition;
        set => localPosition = up is null ? value : value - up.position;
    }

    public Vector3 right => new Vector3(MathF.Cos(rotation.angle * MathF.PI / 180), MathF.Sin(rotation.angle * MathF.PI / 180));
    public void Rotate(float x, float y, float z) => rotation.angle += z;
}

public static class Time
{
    public static float timeScale = 1, deltaTime;
}

public static class Random
{
    static System.Random random = new System.Random();
    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
}

public static class PlayerPrefs
{
    static Dictionary<string, int> values = new();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public static class Application
{
    public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

    public static void Quit()
    {
        Console.WriteLine("quit");
        Host.quit = true;
    }
}

public enum KeyCode { W, S, F }

public enum TouchPhase { Began }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

// The host sets a key or a touch for one frame.
public static class Input
{
    internal static KeyCode? key;
    internal static Touch[] touches = [];
    public static int touchCount => touches.Length;
    public static bool GetKeyDown(KeyCode code) => key == code;
    public static Touch GetTouch(int index) => touches[index];
}

public static class Screen
{
    public static int width => 800;
    public static int height => 480;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 point) => transform.position + new Vector3(
        (point.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
        (point.y / Screen.height - 0.5f) * 2 * orthographicSize, point.z);
}

public static class AudioListener
{
    public static float volume = 1;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => Console.WriteLine($"sound: {gameObject.name} plays {clip?.name}");
}

public class ParticleSystem : Component
{
}

public class Animator : Component
{
    Dictionary<string, bool> values = new();
    public void SetBool(string name, bool value) => values[name] = value;
    public bool GetBool(string name) => values.GetValueOrDefault(name);
}

public interface ILocalUser
{
    void Authenticate(Action<bool> callback);
}

public interface ISocialPlatform
{
    ILocalUser localUser { get; }
    void ReportScore(long score, string board, Action<bool> callback);
}

public static class Social
{
    public static ISocialPlatform Active;
    public static ILocalUser localUser => Active.localUser;
    public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
}
