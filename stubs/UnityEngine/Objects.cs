// Stand-in for the Unity engine, which cannot run here: the scene's objects and components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// In this stub the object and its children go at once, and a component argument fails the
    /// GameObject cast. Unity defers destruction to the frame's end and removes just a component
    /// when given one.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.RemoveAll(o => o.transform.IsChildOf(((GameObject)obj).transform));
    public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();
    public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Components<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        components.Add(transform = new Transform { gameObject = this });
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? Engine.objects.Where(o => o.transform.IsChildOf(transform)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this, name = name };
        components.Add(component);
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (field.FieldType == typeof(Events.UnityEvent)) field.SetValue(component, new Events.UnityEvent());
        // This stub calls only Awake, while Unity also calls OnEnable when a component is added to
        // an active object.
        if (activeInHierarchy) Engine.Call(component, "Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
}

/// <summary>Translation only: no rotation or scale reaches the children.</summary>
public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition, eulerAngles;
    /// <summary>
    /// Assigning parent in this stub keeps localPosition, unlike Unity, whose parent setter keeps
    /// the world position.
    /// </summary>
    public Vector3 position { get => parent == null ? localPosition : parent.position + localPosition; set => localPosition = parent == null ? value : value - parent.position; }
    public Vector3 TransformPoint(Vector3 point) => position + point;
    public Vector3 InverseTransformPoint(Vector3 point) => point - position;
    public bool IsChildOf(Transform other) => this == other || parent != null && parent.IsChildOf(other);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Advance(routine);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class SerializeField : System.Attribute { }

public class HideInInspector : System.Attribute { }
