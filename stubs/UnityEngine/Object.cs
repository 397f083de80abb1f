// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Camera), written from what src/ calls. It leaves out serialization,
// scale, layers' meaning, active flags and all that src/ does not use. Host.cs runs the frame that
// sends the messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's rule that a destroyed object equals null, but nothing here runs Awake or
    /// OnEnable when a part is added or an object is copied, unlike Unity, which calls them at
    /// once.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object, or a part of one, equals null, as in the engine.
        static bool Gone(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed || o is Component c && c.gameObject.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>Takes effect at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (!Gone(obj))
            {
                Host.destroying.Add(obj);
            }
        }

        /// <summary>
        /// Copies the object, its children and their components into the scene; the copy's
        /// references to the original's own parts point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            // Clone copies field references, so lists and arrays on a copy stay shared with the
            // original, unlike Unity, where the copy gets its own serialized values.
            GameObject copy = original.Copy(copies);
            foreach (Object o in copies.Values)
            {
                for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object part && copies.TryGetValue(part, out Object mine))
                        {
                            f.SetValue(o, mine);
                        }
                    }
                }
            }
            copy.transform.parent = null;
            foreach (Object o in copies.Values)
            {
                if (o is Transform t && t.parent != null)
                {
                    t.parent.children.Add(t);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        /// <summary>A new object goes into the scene (Host.Prefab takes it out).</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone();
            copies[this] = copy;
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                var part = (Component)c.Clone();
                part.started = false;
                if (part is Transform t)
                {
                    t.children = new List<Transform>();
                }
                copies[c] = part;
                copy.components.Add(part);
            }
            Host.scene.Add(copy);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies);
            }
            return copy;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.scene.Find(o => o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.scene.FindAll(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the named method to its first yield at once.</summary>
        public void StartCoroutine(string methodName) => Host.StartCoroutine(this, methodName);

        /// <summary>Stops every coroutine of that name on this behaviour, the running one too.</summary>
        public void StopCoroutine(string methodName) => Host.StopCoroutine(this, methodName);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Repeat { owner = this, name = methodName, next = Host.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>Keeps the local position and rotation (the stand-in's only form).</summary>
        public void SetParent(Transform newParent)
        {
            // Unity's SetParent keeps the world position and takes the transform out of its old
            // parent's children; here the old parent's list keeps it, and a null parent throws
            // instead of unparenting.
            parent = newParent;
            newParent.children.Add(this);
        }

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

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first camera in the scene tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, while Unity's attribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class AddComponentMenuAttribute : Attribute
    {
        /// <summary>
        /// The menu name is dropped here, while Unity's attribute keeps it.
        /// </summary>
        public AddComponentMenuAttribute(string menuName) { }
    }
}
