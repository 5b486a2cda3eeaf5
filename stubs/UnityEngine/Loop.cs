// Stand-in for the Unity engine (UnityEngine): the player's frame loop (Host, Time, lifecycle callbacks, coroutines, invokes, destroy, instantiate, level loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// Stand-in only: the part Unity's player does, driven by the host (example, tests).
    public static class Host
    {
        /// Stand-in only: destroys every object without callbacks, clears coroutines/invokes, Time back to 0 (timeScale 1),
        /// Screen/Input/Application back to defaults (persistentDataPath kept), clears the scene hook.
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            TouchScreenKeyboard.Reset();
            GUI.Reset();
            SceneLoader = null;
        }

        /// Stand-in only: called by Application.LoadLevel with the scene name, after clearing, to create that scene's objects.
        public static Action<string> SceneLoader;

        /// Stand-in only: runs one frame.
        public static void Frame(float deltaTime = 1f / 30f) => Engine.Frame(deltaTime);

        /// Stand-in only: runs frames for that many seconds (unscaled).
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / deltaTime));
            for (int i = 0; i < n; i++) Frame(deltaTime);
        }

        /// Stand-in only: runs frames until done() is true (checked before each frame); false if maxSeconds passed first.
        public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0f; t <= maxSeconds; t += deltaTime)
            {
                if (done()) return true;
                Frame(deltaTime);
            }
            return done();
        }

        /// Stand-in only: marks a GameObject (and its children) as a prefab asset: not in the scene, no callbacks,
        /// not found by Find, kept across LoadLevel. Mark it before adding script components so they get no Awake.
        public static GameObject Asset(GameObject go)
        {
            Engine.MarkAsset(go, true);
            return go;
        }

        /// Stand-in only: presses the mouse at that point for one frame and releases it the next (runs two frames).
        public static void Tap(Vector2 screenPoint)
        {
            Input.SetMouse(screenPoint, true);
            Frame();
            Input.SetMouse(screenPoint, false);
            Frame();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Unlike Unity, where Time.fixedDeltaTime is public and scripts can set it, this stub
        /// makes it internal, so only the stub changes it (0.02 by default, restored by Reset).
        /// </summary>
        internal static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static float fixedTime;
        internal static void Reset() { deltaTime = time = realtimeSinceStartup = fixedTime = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    /// The scene, the lifecycle and the loop.
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();   // live GameObjects, scene and assets, in creation order
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static string pendingLevel;
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        class InvokeCall { public MonoBehaviour owner; public string name; public float due, rate; public bool dead; }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed && !go.isAsset) yield return go;
        }

        internal static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingLevel = null;
        }

        internal static void MarkAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (var t in go.transform.children) MarkAsset(t.gameObject, asset);
        }

        // ---------------- reflection ----------------
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
            methodCache[key] = m;
            return m;
        }

        /// Calls a script method by name; exceptions are printed and swallowed, as Unity does. A returned IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(mb, m, args);
            return true;
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            catch (Exception e) { Debug.LogException(e); return; }
            if (r is IEnumerator routine) StartCoroutine(mb, routine);
        }

        // ---------------- lifecycle ----------------
        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }
        static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled || mb.destroyed || !mb.enabledFlag || !mb.gameObject.activeInHierarchy) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        static bool Live(GameObject go) => !go.destroyed && !go.isAsset && go.activeInHierarchy;

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && Live(c.gameObject)) { Awake(mb); Enable(mb); }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !Live(b.gameObject)) return;
            if (b.enabledFlag) { Awake(mb); Enable(mb); } else Disable(mb);
        }

        static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var t in go.transform.children) Subtree(t.gameObject, list);
        }

        internal static List<(GameObject, bool)> ActiveStates(GameObject root)
        {
            var list = new List<GameObject>(); Subtree(root, list);
            var states = new List<(GameObject, bool)>();
            foreach (var g in list) states.Add((g, Live(g)));
            return states;
        }

        /// After a change in activation (SetActive, reparenting, instantiation): Awake/OnEnable or OnDisable as needed.
        internal static void ApplyActivation(List<(GameObject go, bool was)> states)
        {
            foreach (var (go, was) in states)
            {
                bool now = Live(go);
                if (was == now) continue;
                var comps = go.components.ToArray();
                if (now)
                {
                    foreach (var c in comps) if (c is MonoBehaviour mb && Live(go)) { Awake(mb); Enable(mb); }
                }
                else
                {
                    foreach (var c in comps) if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, _ => true); }
                }
            }
        }

        internal static void SetActive(GameObject go, bool value, bool recursive)
        {
            var states = ActiveStates(go);
            if (recursive) foreach (var (g, _) in states) g.activeSelfFlag = value;
            else go.activeSelfFlag = value;
            ApplyActivation(states);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
        }

        static void CallAll(string name)
        {
            var list = new List<MonoBehaviour>(Behaviours());
            foreach (var mb in list)
                if (mb.started && mb.enabledFlag && !mb.destroyed && Live(mb.gameObject)) Call(mb, name);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (var mb in new List<MonoBehaviour>(Behaviours()))
                    if (mb.awoken && !mb.started && mb.enabledFlag && !mb.destroyed && Live(mb.gameObject))
                    {
                        mb.started = true; any = true;
                        Call(mb, "Start");
                    }
                if (!any) break;
            }
        }

        // ---------------- the frame ----------------
        static bool inFrame;
        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame called from inside a frame");
            inFrame = true;
            try
            {
                Time.frameCount++;
                // realtimeSinceStartup grows by the unscaled dt handed to the frame, not by
                // wall-clock time as in Unity, so a host calling Frame(0.5f) advances it by 0.5
                // however long the frame really takes.
                Time.realtimeSinceStartup += dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.BeginFrame();

                RunStarts();
                float frameDelta = Time.deltaTime;
                int steps = 0;
                while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f && steps++ < 50)
                {
                    // Only fixedTime and deltaTime switch here. Time.time keeps the frame's time
                    // through these FixedUpdate calls, unlike Unity, which returns Time.fixedTime
                    // for Time.time inside FixedUpdate.
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    CallAll("FixedUpdate");
                    ResumeCoroutines(Phase.Fixed);
                }
                if (steps >= 50) Time.fixedTime = Time.time;
                Time.deltaTime = frameDelta;

                CallAll("Update");
                RunInvokes();
                ResumeCoroutines(Phase.Update);
                CallAll("LateUpdate");
                // OnGUI runs exactly once per frame here. Unity calls OnGUI several times a frame,
                // once per GUI event such as Layout, Repaint and input events.
                CallAll("OnGUI");
                ResumeCoroutines(Phase.EndOfFrame);
                ProcessDestroyQueue();
                if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; LoadLevelNow(level); }
                Input.EndFrame();
            }
            finally { inFrame = false; }
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner ? owner.name : "null") + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { Stop(co); return; }
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (co.done) return;
                if (!more) { Finish(co); return; }
                object y = co.routine.Current;
                co.waitingFor = y;
                co.yieldFrame = Time.frameCount;
                switch (y)
                {
                    case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; return;
                    case Coroutine c:
                        if (c.done) continue;
                        c.waiters.Add(co); return;
                    case IEnumerator e:
                        var nested = StartCoroutine(co.owner, e);
                        if (nested == null || nested.done) continue;
                        co.waitingFor = nested; nested.waiters.Add(co); return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            Stop(co);
            foreach (var w in co.waiters.ToArray()) if (!w.done) Step(w);
            co.waiters.Clear();
        }

        static void Stop(Coroutine co) { co.done = true; coroutines.Remove(co); }

        enum Phase { Fixed, Update, EndOfFrame }

        static bool Ready(Coroutine co, Phase phase)
        {
            bool later = Time.frameCount > co.yieldFrame;
            switch (co.waitingFor)
            {
                case WaitForFixedUpdate _: return phase == Phase.Fixed;
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForSeconds _: return phase == Phase.Update && later && Time.time >= co.resumeAt;
                case WWW www: return phase == Phase.Update && later && www.isDone;
                case Coroutine _: return false;   // resumed when that coroutine finishes
                default: return phase == Phase.Update && later;   // null and anything else: next frame
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && Ready(co, phase)) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.ToArray()) if (co.owner == (object)owner && which(co)) Stop(co);
        }

        // ---------------- invokes ----------------
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            if (FindMethod(owner.GetType(), name, 0) == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeCall { owner = owner, name = name, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (var i in invokes) if (i.owner == (object)owner && (name == null || i.name == name)) i.dead = true;
            invokes.RemoveAll(i => i.dead);
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                for (int n = 0; n < 100 && !i.dead && Time.time >= i.due; n++)
                {
                    if (!i.owner) { i.dead = true; break; }
                    if (i.rate > 0f) i.due += i.rate; else i.dead = true;
                    if (Live(i.owner.gameObject)) Call(i.owner, i.name);
                }
            }
            invokes.RemoveAll(i => i.dead);
        }

        // ---------------- messages ----------------
        static bool Deliver(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0)
                                         : FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { value });
            return true;
        }
        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool any = false;
            if (go.activeInHierarchy)
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) any |= Deliver(mb, name, value);
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

        static void ProcessDestroyQueue()
        {
            foreach (var e in destroyQueue.ToArray())
                if (Time.time >= e.at) { destroyQueue.Remove(e); if (e.obj) DestroyNow(e.obj, true); }
        }

        internal static void DestroyNow(Object obj, bool callbacks)
        {
            switch (obj)
            {
                case GameObject go:
                    var list = new List<GameObject>(); Subtree(go, list);
                    foreach (var g in list)
                        foreach (var c in g.components.ToArray())
                            if (c is MonoBehaviour mb) EndBehaviour(mb, callbacks && !g.isAsset);
                    foreach (var g in list)
                    {
                        foreach (var c in g.components) c.destroyed = true;
                        g.destroyed = true;
                        objects.Remove(g);
                    }
                    go.transform.parentT?.children.Remove(go.transform);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not allowed. (" + t.name + ")");
                    break;
                case Component comp:
                    if (comp is MonoBehaviour m) EndBehaviour(m, callbacks && !comp.gameObject.isAsset);
                    comp.destroyed = true;
                    comp.gameObject.components.Remove(comp);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void EndBehaviour(MonoBehaviour mb, bool callbacks)
        {
            StopCoroutines(mb, _ => true);
            CancelInvoke(mb, null);
            if (callbacks)
            {
                Disable(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            mb.destroyed = true;
        }

        // ---------------- levels ----------------
        internal static void RequestLoad(string name) => pendingLevel = name;

        static void LoadLevelNow(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.transform.parentT == null && !go.keepOnLoad) DestroyNow(go, true);
            destroyQueue.RemoveAll(e => !e.obj);
            int index = Array.IndexOf(Application.levelNames, name);
            // An unknown scene name is appended to levelNames and loaded, getting the next index.
            // Unity instead logs an error for a scene not in the build settings and loads nothing.
            if (index < 0) { Application.levelNames = Append(Application.levelNames, name); index = Application.levelNames.Length - 1; }
            Application.loadedLevelName = name;
            try { Host.SceneLoader?.Invoke(name); }
            catch (Exception e) { Debug.LogException(e); }
            foreach (var mb in new List<MonoBehaviour>(Behaviours()))
                if (mb.enabledFlag && !mb.destroyed) Call(mb, "OnLevelWasLoaded", index);
        }
        static string[] Append(string[] a, string s) { var r = new string[a.Length + 1]; a.CopyTo(r, 0); r[a.Length] = s; return r; }

        // ---------------- find ----------------
        internal static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentT;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && rooted && t.parentT != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            var arr = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
            return (Object[])arr;
        }

        // ---------------- instantiate ----------------
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = original is Material m ? new Material(m) : (Object)memberwiseClone.Invoke(original, null);
                copy.ResetIdentity();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CloneTree(srcRoot, null, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            root.transform.localPosition = srcRoot.transform.position; root.transform.localRotation = srcRoot.transform.rotation;
            var states = ActiveStates(root);
            for (int i = 0; i < states.Count; i++) states[i] = (states[i].Item1, false);
            ApplyActivation(states);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { activeSelfFlag = src.activeSelfFlag, layer = src.layer, tag = src.tag };
            map[src] = dst;
            map[src.transform] = dst.transform;
            var st = src.transform; var dt = dst.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            if (parent != null) { dt.parentT = parent; parent.children.Add(dt); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                if (n is MonoBehaviour mb) { mb.awoken = mb.started = mb.onEnableCalled = false; mb.enabledFlag = ((MonoBehaviour)c).enabledFlag; }
                dst.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in st.children) CloneTree(child.gameObject, dt, map, pairs);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    // Private fields marked with SerializeField are skipped here because only
                    // IsPublic is checked. Unity copies them on Instantiate, so a clone in this
                    // stub keeps such a field's initializer value.
                    if (!engine && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;   // Unity copies serialized (public) fields only
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType && a.Rank == 1)
                        for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(arr.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(CopyValue(e, map));
                    return copy;
                // Values that are not UnityEngine objects, arrays or List<T> are copied by
                // reference, so an original and its clone share the same instance of a
                // [Serializable] class. Unity serializes such fields by value and gives the clone
                // its own copy. A public field of an unserialized type, such as a Dictionary, is
                // also shared here, while Unity leaves the clone's field at its constructor value.
                default: return v;
            }
        }
    }
}
