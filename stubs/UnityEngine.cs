// A stand-in for the Unity engine: only the members that this project calls. It never calls Awake.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : Attribute { }

public struct Vector2
{
    public float x, y;
    public static Vector2 zero => default;
    public static Vector2 one => new Vector2 { x = 1, y = 1 };
}

public struct Vector3 { public static Vector3 zero => default; }

public struct Quaternion { public static Quaternion identity => default; }

public class Object
{
    public string name;

    /// <summary>
    /// Copies only the name and active state and ignores position and rotation, unlike Unity, which
    /// clones the components and children and places the copy there.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = new GameObject(original.name + "(Clone)");
        copy.SetActive(original.activeSelf);
        copy.transform.SetParent(parent, false);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; internal set; }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }
}

public class RectTransform : Transform
{
    public enum Edge { Left, Right, Top, Bottom }

    public Vector2 anchorMin, anchorMax;

    // Anchors along the edge's axis to that edge: 0 for Left and Bottom, 1 for Right and Top.
    public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
    {
        float anchor = edge == Edge.Left || edge == Edge.Bottom ? 0 : 1;
        if (edge <= Edge.Right)
        {
            anchorMin.x = anchorMax.x = anchor;
        }
        else
        {
            anchorMin.y = anchorMax.y = anchor;
        }
    }
}

public class GameObject : Object
{
    private readonly List<Component> components = new List<Component>();
    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        // A Transform added here replaces the object's own in its place under the parent.
        if (component is Transform replacement)
        {
            List<Transform> siblings = transform.parent?.children;
            siblings?.Insert(siblings.IndexOf(transform), replacement);
            siblings?.Remove(transform);
            replacement.parent = transform.parent;
            transform = replacement;
        }
        return component;
    }

    /// <summary>
    /// The object's first Transform isn't in this list, so GetComponent&lt;Transform&gt;() gives
    /// null here, unlike Unity, which returns the transform.
    /// </summary>
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}
