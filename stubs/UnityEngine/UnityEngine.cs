// Stands in for the Unity engine: named objects in one scene, their components, transforms that
// follow their parents, box colliders, rays, time, input and level loading; no physics step.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({this.x:0.##}, {this.y:0.##}, {this.z:0.##})";
}

#pragma warning disable CS0660, CS0661
public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    internal Quaternion inverse => new Quaternion(-this.x, -this.y, -this.z, this.w);

    // Equal where the rotations differ by a tiny angle; q and -q are the same rotation.
    public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 1 - 1e-6f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
        return new Vector3(r.x, r.y, r.z);
    }
}

public class Transform
{
    public Transform parent;
    private Vector3 localPosition;
    private Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get { return this.parent == null ? this.localPosition : this.parent.position + this.parent.rotation * this.localPosition; }
        set { this.localPosition = this.parent == null ? value : this.parent.rotation.inverse * (value - this.parent.position); }
    }

    public Quaternion rotation
    {
        get { return this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation; }
        set { this.localRotation = this.parent == null ? value : this.parent.rotation.inverse * value; }
    }

    // About a unit axis.
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var half = angle * Math.PI / 360;
        var s = (float)Math.Sin(half);
        var q = new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        this.position = point + q * (this.position - point);
        this.rotation = q * this.rotation;
    }

    public void Translate(float x, float y, float z)
    {
        this.position = this.position + this.rotation * new Vector3(x, y, z);
    }
}

public class GameObject
{
    internal static List<GameObject> scene = new List<GameObject>();
    private List<Component> components = new List<Component>();
    public string name;
    public Transform transform = new Transform();

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    public static GameObject Find(string name) => scene.Find(o => o.name == name);

    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType);
        c.gameObject = this;
        this.components.Add(c);
        return c;
    }

    public Component GetComponent(Type type) => this.components.Find(type.IsInstanceOfType);
    public T GetComponent<T>() => (T)(object)this.GetComponent(typeof(T));

    /// <summary>
    /// Only public methods are found and a component lacking the method is skipped silently, unlike
    /// Unity, which also calls private ones and by default logs an error when nothing receives the
    /// message.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in this.components.ToArray())
        {
            var m = c.GetType().GetMethod(methodName);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => this.gameObject.transform;
    public T GetComponent<T>() => this.gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
    public Rigidbody attachedRigidbody => this.GetComponent<Rigidbody>();
}

public class Collision
{
    public GameObject gameObject;
}

/// <summary>
/// Velocity is never applied to the position and useGravity has no effect here, unlike Unity, whose
/// physics moves bodies and pulls those using gravity.
/// </summary>
public class Rigidbody : Component
{
    public bool useGravity = true;
    public Vector3 velocity;

    public void AddForce(Vector3 force)
    {
        this.velocity = this.velocity + force * Time.fixedDeltaTime;
    }
}

public static class Physics
{
    // Each axis bounds where the unit ray is in the box; one that the ray runs along gives infinities.
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
    {
        foreach (var o in GameObject.scene)
        {
            var c = o.GetComponent<Collider>();
            if (c != null)
            {
                // Boxes are tested aligned to the world axes whatever the object's rotation,
                // unlike Unity, whose box colliders turn with their transform.
                Vector3 p = o.transform.position - origin, h = c.size * 0.5f;
                float[] t = { (p.x - h.x) / direction.x, (p.x + h.x) / direction.x, (p.y - h.y) / direction.y, (p.y + h.y) / direction.y, (p.z - h.z) / direction.z, (p.z + h.z) / direction.z };
                var enter = Math.Max(Math.Min(t[0], t[1]), Math.Max(Math.Min(t[2], t[3]), Math.Min(t[4], t[5])));
                var exit = Math.Min(Math.Max(t[0], t[1]), Math.Min(Math.Max(t[2], t[3]), Math.Max(t[4], t[5])));
                if (enter > 0 && enter <= exit && enter <= maxDistance)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public static class Time
{
    /// <summary>
    /// A plain field, zero until set, unlike Unity's read-only value that is measured each frame.
    /// </summary>
    public static float deltaTime;
    public static float fixedDeltaTime = 0.02f;
}

public static class Input
{
    public static string[] keysHeld = new string[0], buttonsDown = new string[0];
    public static bool GetKey(string name) => Array.IndexOf(keysHeld, name) >= 0;
    public static bool GetButtonDown(string buttonName) => Array.IndexOf(buttonsDown, buttonName) >= 0;
}

public static class Application
{
    public static string loadedLevelName;

    public static void LoadLevel(string name)
    {
        // Nothing is loaded into the emptied scene, unlike Unity, which fills it from the named
        // level.
        GameObject.scene.Clear();
        loadedLevelName = name;
    }
}
