// Stand-in for the Unity engine's scene objects and its player loop (Object, GameObject, Component,
// MonoBehaviour, Transform). Unity cannot be had from a registry; Host is the entry the example and
// the tests use to run frames, as the engine's player loop would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keptOnLoad;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>
        /// The object is destroyed at once, so it reads as null for the rest of the frame. Unity
        /// defers Destroy to the end of the current frame and sends OnDestroy, which nothing here
        /// ever calls.
        /// </summary>
        public static void Destroy(Object obj) { Host.Destroy(obj); }
        public static void Destroy(Object obj, float t) { Host.Schedule(obj, null, t); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>Copies the object with its children and components; references inside the copied
        /// tree point at the copy, as Unity's serialised copy does.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied. If a component is given as the original, source is
            // null and Copy throws. Unity instead copies the component's whole object and returns
            // the matching component.
            GameObject source = original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            return copy as T;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            if (parent != null)
                copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, map).SetActive(child.gameObject.activeSelf);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every public instance field is copied, and non-Object references such as lists stay
            // shared. Unity copies serialised fields, including private ones marked
            // SerializeField, deep-copies serialisable classes, and skips public fields of types
            // it cannot serialise.
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = f.GetValue(from);
                if (value is Object o && map.ContainsKey(o))
                    value = map[o];
                else if (value is Array array)
                {
                    array = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) is Object e && map.ContainsKey(e))
                            array.SetValue(map[e], i);
                    value = array;
                }
                f.SetValue(to, value);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when an object is given a tag that is
        /// not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeSelf = active;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy)
                Host.Awake(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() != null)
                    return t.GetComponent<T>();
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Host.Awake(this);
        }

        /// <summary>Calls the named method on every script of this object; a missing receiver is an error.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= Host.Call(b, methodName, value);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// Only a whole name matches here. Unity also reads a name that contains a slash as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children)
                Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method once scaled time has run on by <paramref name="time"/> seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            if (Host.Find(GetType(), methodName) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Host.Schedule(this, methodName, time);
        }

        /// <summary>Drops every pending Invoke of this script.</summary>
        public void CancelInvoke() { Host.Cancel(this); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Positions here ignore scale, since this Transform has none. Unity's world position
            // also applies each parent's scale.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Moves the transform under a new parent, keeping its place in the world.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0)
                rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    /// <summary>
    /// The engine's player loop, driven by the host: Awake when an object becomes active, Start before
    /// the first Update, Update each frame, OnAnimatorIK after it, then the Invokes and timed Destroys
    /// that scaled time has reached.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(float at, long order, Object target, string method)> timers = new List<(float, long, Object, string)>();
        static long order;

        internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        /// <summary>Runs one frame that lasts <paramref name="seconds"/> of unscaled time.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> starting;
            // Start is called as a plain method, so an IEnumerator Start only builds an enumerator
            // here, where Unity would run it as a coroutine. FixedUpdate, LateUpdate, OnEnable and
            // OnDisable are never sent either.
            while ((starting = Scripts().Where(b => b.awoken && !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in Scripts())
                if (b.started && !b.destroyed)
                    Call(b, "Update", null);
            // OnAnimatorIK goes to every enabled script beside any Animator, each frame, with
            // layer 0. Unity sends it only when a layer of that Animator has its IK pass turned
            // on.
            foreach (MonoBehaviour b in Scripts())
                if (!b.destroyed && b.GetComponent<Animator>() != null)
                    Call(b, "OnAnimatorIK", 0);
            while (timers.Any(t => t.at <= Time.time))
            {
                var due = timers.Where(t => t.at <= Time.time).OrderBy(t => t.at).ThenBy(t => t.order).First();
                timers.Remove(due);
                if (due.target.destroyed)
                    continue;
                if (due.method == null)
                    Destroy(due.target);
                else
                    Call(due.target, due.method, null);
            }
            Time.frameCount++;
        }

        /// <summary>Sends the quit message, as the engine does when the application closes.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Scripts())
                Call(b, "OnApplicationQuit", null);
        }

        /// <summary>Removes every object, the kept ones too, and every pending call, and restarts the clock, for a fresh start.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.ToList())
                Destroy(g);
            timers.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                Destroy(g);
        }

        internal static void Schedule(Object target, string method, float delay)
        {
            timers.Add((Time.time + delay, order++, target, method));
        }

        internal static void Cancel(Object target) { timers.RemoveAll(t => t.target == target && t.method != null); }

        internal static void Awake(GameObject g)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            foreach (Transform child in g.transform.children.ToList())
                Awake(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (Component c in g.components)
                    c.destroyed = true;
                foreach (Transform child in g.transform.children.ToList())
                    Destroy(child.gameObject);
                if (g.transform.parent != null)
                    g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        internal static MethodInfo Find(Type type, string methodName)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m != null)
                    return m;
            }
            return null;
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static bool Call(Object target, string methodName, object value)
        {
            MethodInfo m = Find(target.GetType(), methodName);
            if (m == null)
                return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }
    }
}
