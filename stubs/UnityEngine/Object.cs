// Stand-in for Unity's Object, GameObject and Component: Unity's null rules, instantiation, destruction, lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private string objectName;
        [NonSerialized] public bool isDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            t.gameObject.persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.isDestroyed;
            bool bNull = (object)b == null || b.isDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && isDestroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] public readonly List<Component> components = new List<Component>();
        [NonSerialized] public bool active = true;
        [NonSerialized] public bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            // In this stub every GameObject gets a RectTransform, unlike Unity, where a new
            // GameObject has a plain Transform, so GetComponent<RectTransform> never gives null
            // here.
            AddRaw(typeof(RectTransform));
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                if (GetComponent(required.Type) == null)
                {
                    AddComponent(required.Type);
                }
            }
            Component component = AddRaw(type);
            Engine.Refresh(this);
            return component;
        }

        public Component AddRaw(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// This stub also searches the object itself and children that are inactive, unlike Unity,
        /// whose GetComponentInChildren without includeInactive returns only components on active
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.Refresh(owner);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] public bool awoken;
        [NonSerialized] public bool enableSent;
        [NonSerialized] public bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        public bool stopped;
    }

    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] public readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// In this stub the parent's scale is left out of world positions, unlike Unity, where a
        /// scaled parent also scales its children's world positions.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            Engine.Refresh(owner);
        }

        /// <summary>
        /// In this stub worldPositionStays is ignored and both overloads keep the local values, so
        /// the world pose follows the new parent. Unity does that only when the argument is false;
        /// its one-argument SetParent keeps the world pose.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            SetParent(newParent);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public Type Type { get; private set; }

        public RequireComponentAttribute(Type requiredComponent)
        {
            Type = requiredComponent;
        }
    }

    public static class ComponentExtensions
    {
        public static T TryAddComponent<T>(this Component component) where T : Component
        {
            T existing = component.GetComponent<T>();
            return existing != null ? existing : component.gameObject.AddComponent<T>();
        }
    }
}
