// Stands in for the Unity engine: objects, components and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Removes the object, its coroutines and its children at once, unlike Unity, which destroys
    /// after the current frame's updates.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Engine.objects.Remove(obj);
        Engine.routines.RemoveAll(r => r.owner.gameObject == obj);
        foreach (GameObject child in Engine.objects.Where(o => o.transform.parent == obj.transform).ToArray())
        {
            Destroy(child);
        }
    }

    /// <summary>
    /// Copies only the object's own components after its Transform, each shallowly by
    /// MemberwiseClone, and no children; Unity clones the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    Component AddComponent(Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
        {
            if (!components.Any(required.type.IsInstanceOfType))
            {
                AddComponent(required.type);
            }
        }
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Gives null for a tag that is not defined, where Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

    public void SendMessage(string methodName)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            Engine.Call(behaviour, methodName);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Routine run = new Engine.Routine(this, routine);
        Engine.routines.Add(run);
        Engine.Resume(run);
    }

    public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
}

public class Transform : Component
{
    public Quaternion localRotation = Quaternion.identity;
    /// <summary>
    /// A plain field: setting it keeps localPosition, so the world position becomes relative to the
    /// new parent, whereas Unity's parent setter keeps the world position.
    /// </summary>
    public Transform parent;
    Vector3 localPosition;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Transform Find(string n) => Engine.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == n);

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void Translate(Vector3 translation) => position += rotation * translation;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Routine> routines = new List<Routine>();
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    internal record Routine(MonoBehaviour owner, IEnumerator body)
    {
        public float wake;
    }

    public static void Clear()
    {
        objects.Clear();
        routines.Clear();
        started.Clear();
        Time.time = 0;
        Input.Clear();
        SceneManagement.SceneManager.LoadScene(0);
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        MonoBehaviour[] live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        foreach (MonoBehaviour behaviour in live)
        {
            if (InPlay(behaviour) && started.Add(behaviour))
            {
                Call(behaviour, "Start");
            }
        }
        foreach (MonoBehaviour behaviour in live.Where(b => started.Contains(b) && InPlay(b)))
        {
            Call(behaviour, "Update");
        }
        foreach (Routine routine in routines.ToArray().Where(r => routines.Contains(r) && r.wake <= Time.time))
        {
            Resume(routine);
        }
    }

    static bool InPlay(MonoBehaviour behaviour) => behaviour.gameObject.activeSelf && objects.Contains(behaviour.gameObject);

    internal static void Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

    internal static void Resume(Routine routine)
    {
        if (routine.body.MoveNext() && routines.Contains(routine))
        {
            routine.wake = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
        else
        {
            routines.Remove(routine);
        }
    }
}
