// Stand-in for the Unity engine (UnityEngine): what the scripts call, and Engine, the frame step
// that the example and the tests run. No rendering, no physics: collisions come by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    // A destroyed or missing object is false, and equal to null.
    public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
    public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object other) { return ReferenceEquals(this, other); }
    public override int GetHashCode() { return base.GetHashCode(); }
    public override string ToString() { return name; }

    // Copies a GameObject's name, tag and layer, placed under parent at its position.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        // Unity's Instantiate clones the whole object with its components and children and appends
        // (Clone) to the name; this stub makes a bare object with only the name, tag, layer and
        // position.
        GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.transform.parent = parent;
        copy.transform.position = parent.position;
        return copy;
    }

    // Takes effect at the end of the frame.
    public static void Destroy(Object o) { Engine.doomed.Add(o); }

    public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Components().OfType<T>().ToArray(); }

    public static T FindObjectOfType<T>() where T : Object { return Engine.Components().OfType<T>().FirstOrDefault(); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }
    public override string name { get { return gameObject.name; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
}

public class Transform : Component
{
    Transform parentTransform;
    Vector3 localPosition;
    readonly List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            position = world;
        }
    }

    public Transform GetChild(int index) { return children[index]; }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine(this, routine)); }
    public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Unlike Unity, no OnEnable or OnDisable is called here.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }
    public bool CompareTag(string value) { return tag == value; }
    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity runs Awake as soon as a component is added to an active object; here it waits for
        // the next Engine.Frame.
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    // Delivers the message to every behaviour that has the method, private ones included.
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
        {
            // A message no behaviour handles is silently dropped here, whereas Unity's SendMessage
            // logs an error by default.
            b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, new[] { value });
        }
    }

    // Sees active objects only.
    public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeSelf); }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
}

public class Material : Object { }
public class AudioClip : Object { }
public class Camera : Behaviour { }

public class AudioSource : Behaviour
{
    public readonly List<AudioClip> played = new List<AudioClip>();
    public void PlayOneShot(AudioClip clip) { played.Add(clip); }
}

public class Animator : Behaviour
{
    public string state;
    public void Play(string stateName) { state = stateName; }
}

public class Collision
{
    public readonly GameObject gameObject;
    public Collision(GameObject other) { gameObject = other; }
    public Transform transform { get { return gameObject.transform; } }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class RenderSettings
{
    public static Material skybox;
}

public static class Time
{
    public static float timeScale = 1, time, deltaTime;
}

public static class Application
{
    public static string loadedLevelName;

    // The old scene's objects end with the frame.
    public static void LoadLevel(string name)
    {
        loadedLevelName = name;
        Engine.doomed.AddRange(Engine.objects);
    }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine("log: " + (message ?? "Null")); }
}

public static class Engine
{
    internal record Routine(MonoBehaviour owner, IEnumerator body)
    {
        public float resumeAt;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> doomed = new List<Object>();
    internal static readonly List<Routine> routines = new List<Routine>();

    internal static List<Component> Components() { return objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList(); }

    // Empties the scene and resets time.
    public static void Clear()
    {
        objects.Clear();
        doomed.Clear();
        routines.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Application.loadedLevelName = null;
    }

    // Awake for all new behaviours of active objects, Start before an enabled one's first Update,
    // Update, the coroutines whose wait is over, then what was destroyed goes.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>().Where(b => !b.awoken))
        {
            b.awoken = true;
            Call(b, "Awake");
        }
        foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
        foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>())
        {
            if (b.enabled && b.started && b.gameObject.activeSelf) Call(b, "Update");
        }
        foreach (Routine r in routines.ToList())
        {
            if (routines.Contains(r) && Time.time >= r.resumeAt) Resume(r);
        }
        foreach (Object o in doomed)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            else foreach (Component part in ((GameObject)o).components) part.destroyed = true;
            objects.Remove(o as GameObject);
        }
        doomed.Clear();
        routines.RemoveAll(r => r.owner.destroyed);
    }

    internal static void Resume(Routine r)
    {
        if (!routines.Contains(r)) routines.Add(r);
        if (!r.body.MoveNext())
        {
            routines.Remove(r);
            return;
        }
        WaitForSeconds wait = r.body.Current as WaitForSeconds;
        r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
    }

    static void Call(MonoBehaviour b, string message)
    {
        b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
    }
}
