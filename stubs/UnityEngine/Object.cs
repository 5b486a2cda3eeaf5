// Stand-in for the Unity engine (UnityEngine): object model (Object, GameObject, Component, Behaviour, MonoBehaviour, attributes).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        static int nextId;
        int id = ++nextId;
        internal void ResetIdentity() { id = ++nextId; destroyed = false; }

        public virtual string name { get => objName; set => objName = value ?? ""; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null && (object)b == null) return true;
            if ((object)a == null) return b.destroyed;
            if ((object)b == null) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        /// Destroyed at the end of the frame (or after t seconds of game time).
        public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever object is passed in, whereas Unity applies
            // DontDestroyOnLoad only to root objects and warns for the others.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static Object[] FindObjectsOfType(Type type) => Engine.FindObjectsOfType(type);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        string tagName = "Untagged";

        public GameObject(string name) { this.name = name; Engine.Register(this); AddComponentInternal(typeof(Transform)); }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any int is kept, whereas Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any tag is kept here, and null becomes Untagged, whereas Unity rejects a tag that is not
        /// defined in its tag manager.
        /// </summary>
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy { get { var p = transform.parentT; return !destroyed && activeSelfFlag && (p is null || p.gameObject.activeInHierarchy); } }
        /// Unity 4's obsolete `active`: reads activeInHierarchy, writes like SetActive.
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value) => Engine.SetActive(this, value, false);
        public void SetActiveRecursively(bool state) => Engine.SetActive(this, state, true);

        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Light light => GetComponent<Light>();

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }
        internal void CollectInChildren<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (var child in transform.children) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T[] GetComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component AddComponent(Type type)
        {
            var c = AddComponentInternal(type);
            Engine.OnComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            return c;
        }

        public void SendMessage(string methodName, object value = null) => Engine.SendMessage(this, methodName, value);

        /// Active scene objects only; "a/b" matches an object b whose parent is a ("/a/b": a is a root).
        public static GameObject Find(string name) => Engine.Find(name);
        /// <summary>
        /// An unused tag just gives null here, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Engine.SceneObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }

        public Renderer renderer => go.renderer;
        public Camera camera => go.camera;
        public AudioSource audio => go.audio;
        public Animation animation => go.animation;
        public Rigidbody rigidbody => go.rigidbody;

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.OnEnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // lifecycle state, kept by Engine
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, _ => true);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitingFor;      // the yielded value we wait on
        internal int yieldFrame;         // frame of the last yield
        internal float resumeAt;         // for WaitForSeconds
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, Inherited = true)] public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held, whereas Unity's RequireComponent also takes a second and
        /// a third.
        /// </summary>
        internal Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
