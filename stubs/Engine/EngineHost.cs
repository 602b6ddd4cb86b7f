// The stand-in's own player loop (what the Unity player does between the scripts): scene objects, message
// order, coroutines, Invoke, Destroy at the end of the frame, level loading through the host's scene table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int assetDepth, suspendDepth;
        static object pendingLevel;
        static AsyncOperation pendingOperation;

        /// <summary>The scene table: scene names by build index.</summary>
        public static string[] Scenes = new string[0];
        /// <summary>Builds the objects of the scene with this build index (the host's part).</summary>
        public static Action<int> BuildScene;
        /// <summary>Runs once a frame after Update, for the host's input and physics.</summary>
        public static event Action BeforeUpdate, AfterFrame;
        public static bool QuitRequested;
        /// <summary>The script whose message runs now (the Java side answers to its object).</summary>
        public static MonoBehaviour Current { get; private set; }

        /// <summary>Objects made inside build are prefabs and other assets: they stay out of the scene.</summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); } finally { assetDepth--; }
        }

        internal static void Register(GameObject g)
        {
            if (assetDepth > 0) g.isAsset = true; else objects.Add(g);
        }

        public static GameObject[] SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Scenes.Length) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
            foreach (GameObject g in SceneObjects())
                if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevel = index;
            Application.loadedLevelName = Scenes[index];
            suspendDepth++;
            try { BuildScene(index); } finally { suspendDepth--; }
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null)) Activate(g);
            foreach (GameObject g in SceneObjects().Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnLevelWasLoaded", index, true);
        }

        internal static int SceneIndex(string name) { return Array.IndexOf(Scenes, name); }

        internal static AsyncOperation RequestLevel(int index, bool async)
        {
            pendingLevel = index;
            pendingOperation = async ? new AsyncOperation() : null;
            return pendingOperation;
        }

        internal static void Added(Component c)
        {
            if (suspendDepth == 0 && !c.gameObject.isAsset && c is MonoBehaviour b && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableSent = true; Call(b, "OnEnable", null, false); }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable", null, false); }
        }

        static GameObject[] Subtree(GameObject g) { return g.transform.FindInChildren<Transform>(true).Select(t => t.gameObject).ToArray(); }

        /// <summary>Sends Awake and OnEnable to the active objects of a hierarchy that has just come into the scene.</summary>
        public static void Activate(GameObject root)
        {
            if (root.isAsset) return;
            foreach (GameObject g in Subtree(root))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    if (g.activeInHierarchy) Wake(b);
        }

        internal static void ChangeActive(GameObject root, Action change)
        {
            GameObject[] subtree = Subtree(root);
            var before = new HashSet<GameObject>(subtree.Where(g => g.activeInHierarchy));
            change();
            if (root.isAsset || suspendDepth > 0) return;
            foreach (GameObject g in subtree)
            {
                bool now = g.activeInHierarchy;
                if (now == before.Contains(g)) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (now) Wake(b);
                    else { Sleep(b); coroutines.RemoveAll(c => c.owner == b); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || b.gameObject == null || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            suspendDepth++;
            try
            {
                GameObject copy = Copy(source, null, map);
                foreach (Component c in map.Values.OfType<Component>()) c.Remapped(map);
                return copy;
            }
            finally { suspendDepth--; }
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.parent = parent;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed).ToArray())
                map[c] = copy.AddInternal(c.CloneFor(copy));
            foreach (Transform child in from.GetChildren()) Copy(child.gameObject, to, map);
            return copy;
        }

        internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add((obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (GameObject child in Subtree(g).Reverse())
                {
                    foreach (Component c in child.components.ToArray()) DestroyComponent(c);
                    child.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent = null;
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                Sleep(b);
                Call(b, "OnDestroy", null, false);
            }
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1);
                found = candidates.FirstOrDefault();
            }
            return methods[(type, name, withArgument)] = found;
        }

        /// <summary>Runs a message on one script, as the player does: private and inherited methods too, an
        /// IEnumerator as a coroutine, an exception logged. Returns whether the script has such a method.</summary>
        public static bool Call(MonoBehaviour b, string name, object argument, bool withArgument)
        {
            MethodInfo m = FindMethod(b.GetType(), name, withArgument);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { argument ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            MonoBehaviour previous = Current;
            Current = b;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) StartCoroutine(b, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            finally { Current = previous; }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"); co.done = true; return co; }
            Resume(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name))) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case Coroutine inner: return inner.done;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Resume(Coroutine co)
        {
            MonoBehaviour previous = Current;
            Current = co.owner;
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator e = co.stack.Peek();
                    bool more;
                    try { more = e.MoveNext(); }
                    catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                    if (!more) { co.stack.Pop(); continue; }
                    object current = e.Current;
                    if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.waitingFor = current;
                    if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                    return;
                }
                co.done = true;
            }
            finally { Current = previous; }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add((owner, method, Time.time + delay, rate));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static MonoBehaviour[] Live()
        {
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken && !b.destroyed).ToArray();
        }

        static void Send(string message, Func<MonoBehaviour, bool> which)
        {
            foreach (MonoBehaviour b in Live())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && which(b)) Call(b, message, null, false);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Live())
                if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", null, false); }
            // FixedUpdate goes out exactly once per Frame here, before Update; Unity calls it on
            // its fixed timestep instead, which can mean no call or several in one frame.
            Send("FixedUpdate", b => b.started);
            AndroidJavaClass.Deliver();
            BeforeUpdate?.Invoke();
            Send("Update", b => b.started);
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.rate >= 0) invokes.Add((i.owner, i.method, i.at + Math.Max(i.rate, Time.deltaTime), i.rate));
                if (!i.owner.destroyed) Call(i.owner, i.method, null, false);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co)) Resume(co);
            coroutines.RemoveAll(c => c.done);
            Send("LateUpdate", b => b.started);
            AfterFrame?.Invoke();
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray()) { doomed.Remove(d); DestroyNow(d.obj); }
            if (pendingLevel is int level)
            {
                AsyncOperation op = pendingOperation;
                pendingLevel = null;
                LoadLevel(level);
                if (op != null) { op.progress = 1f; op.isDone = true; }
            }
        }
    }
}
