// Stand-in for the Unity player loop: lifecycle messages found by name, frames, coroutines, instantiation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        private static int loading;

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frameCount;

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public Coroutine Handle;
            public double WakeTime;
            public int Frame;
        }

        public static void PressKey(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.currentTime += deltaTime;
            ForEachBehaviour(b =>
            {
                if (!b.started)
                {
                    b.started = true;
                    // A Start that returns IEnumerator does nothing here, because the returned
                    // iterator is dropped; Unity runs such a Start as a coroutine.
                    Send(b, "Start");
                }
            });
            ForEachBehaviour(b =>
            {
                if (b.started)
                {
                    Send(b, "Update");
                }
            });
            foreach (Routine routine in routines.ToArray())
            {
                if (!Alive(routine))
                {
                    routines.Remove(routine);
                }
                else if (routine.Frame != frameCount && Time.currentTime >= routine.WakeTime - 0.0001 && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            ForEachBehaviour(b =>
            {
                if (b.started)
                {
                    Send(b, "LateUpdate");
                }
            });
            pressedKeys.Clear();
        }

        private static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.isDestroyed && b.enabled && b.awoken && go.activeInHierarchy)
                    {
                        action(b);
                    }
                }
            }
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            MethodInfo method;
            if (!methods.TryGetValue((type, message), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                methods[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Exception in {0}.{1}: {2}", type.Name, message, e.InnerException);
            }
        }

        public static void Refresh(GameObject go)
        {
            if (loading > 0 || go.isDestroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.isDestroyed)
                {
                    continue;
                }
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                bool shouldBeEnabled = active && b.enabled && !b.isDestroyed && go.activeInHierarchy;
                if (shouldBeEnabled != b.enableSent && b.awoken)
                {
                    b.enableSent = shouldBeEnabled;
                    Send(b, shouldBeEnabled ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body, Handle = new Coroutine() };
            if (Step(routine))
            {
                routines.Add(routine);
            }
            return routine.Handle;
        }

        private static bool Alive(Routine routine)
        {
            return !routine.Handle.stopped && routine.Owner != null && routine.Owner.gameObject.activeInHierarchy;
        }

        private static bool Step(Routine routine)
        {
            try
            {
                if (!routine.Body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in coroutine of {0}: {1}", routine.Owner.GetType().Name, e);
                return false;
            }
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, including a Coroutine or WaitForEndOfFrame,
            // resumes on the next frame; Unity waits for a yielded Coroutine to finish and resumes
            // WaitForEndOfFrame late in the same frame.
            routine.WakeTime = wait != null ? Time.currentTime + wait.seconds : 0;
            routine.Frame = frameCount;
            return true;
        }

        /// <summary>
        /// This acts at once, like Unity's DestroyImmediate; Unity's Destroy waits until the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                if (component is MonoBehaviour b)
                {
                    Retire(b);
                }
                component.isDestroyed = true;
                component.owner.components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Retire(b);
                }
                c.isDestroyed = true;
            }
            go.transform.SetParent(null);
            go.isDestroyed = true;
            objects.Remove(go);
        }

        private static void Retire(MonoBehaviour b)
        {
            if (b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable");
            }
            if (b.awoken)
            {
                Send(b, "OnDestroy");
            }
        }

        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.persistent)
                {
                    Destroy(go);
                }
            }
            int first = objects.Count;
            loading++;
            try
            {
                build();
            }
            finally
            {
                loading--;
            }
            Activate(objects.GetRange(first, objects.Count - first));
        }

        private static void Activate(List<GameObject> created)
        {
            foreach (GameObject go in created)
            {
                if (go.transform.parent == null)
                {
                    Refresh(go);
                }
            }
        }

        public static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            loading++;
            GameObject root;
            try
            {
                root = Copy(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                if (place != null)
                {
                    place(root.transform);
                }
            }
            finally
            {
                loading--;
            }
            Refresh(root);
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            Transform from = source.transform;
            RectTransform to = (RectTransform)copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null)
            {
                to.SetParent(parent);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddRaw(c.GetType());
                }
            }
            foreach (Transform child in from.children)
            {
                Copy(child.gameObject, to, map);
            }
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // This also copies private fields without SerializeField, which Unity's
                    // Instantiate leaves at their initial values, and skips readonly fields.
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    object value = field.GetValue(from);
                    // Fields holding other reference types, such as int[], List<float> or a
                    // serializable class, are not copied and keep the clone's initial values,
                    // whereas Unity's Instantiate copies them.
                    if (value == null || IsPlain(field.FieldType))
                    {
                        field.SetValue(to, value);
                    }
                    else if (value is Object obj)
                    {
                        field.SetValue(to, Remap(obj, map));
                    }
                    else if (value is Array array && IsPlain(array.GetType().GetElementType()) == false && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            copy.SetValue(Remap((Object)copy.GetValue(i), map), i);
                        }
                        field.SetValue(to, copy);
                    }
                    else if (value is IList list && field.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(field.FieldType.GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(field.FieldType);
                        foreach (object item in list)
                        {
                            copy.Add(Remap((Object)item, map));
                        }
                        field.SetValue(to, copy);
                    }
                }
            }
        }

        private static bool IsPlain(Type type)
        {
            return type.IsValueType || type == typeof(string);
        }

        private static Object Remap(Object obj, Dictionary<Object, Object> map)
        {
            Object mapped;
            return (object)obj != null && map.TryGetValue(obj, out mapped) ? mapped : obj;
        }
    }
}
