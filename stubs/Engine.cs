// Stand-in for the Unity player loop: object registry, lifecycle messages, coroutines, Invoke timers, Destroy,
// Instantiate's cloning and the frame itself (Engine.RunFrame, reached by the host through Application.RunFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double due;
        internal int resumeFrame;
        internal bool done;
    }

    internal sealed class Timer
    {
        internal Component owner;
        internal string method;
        internal Action action;
        internal double due;
        internal float repeat = -1f;
        internal bool done, late;
    }

    internal static class Engine
    {
        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> Timers = new List<Timer>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Stack<List<GameObject>> builds = new Stack<List<GameObject>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool SceneLoaded;
        internal static double Now;
        internal static int Frame;
        internal static event Action Cleared;

        // ---- registry and lifecycle ----
        internal static void Created(GameObject go)
        {
            if (go.isAsset) return;
            Objects.Add(go);
            Deferred(go);
        }

        /// <summary>During a build, the object waits in the build's list; false when nothing is being built.</summary>
        private static bool Deferred(GameObject go)
        {
            if (builds.Count == 0) return false;
            if (!builds.Peek().Contains(go)) builds.Peek().Add(go);
            return true;
        }

        internal static void Added(Component c)
        {
            GameObject go = c.gameObject;
            if (go.isAsset) return;
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            if (!Deferred(go)) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                c.EngineAwake();
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject g in Tree(go).ToList())
            {
                if (nowActive)
                {
                    if (g.activeInHierarchy && !Deferred(g))
                        foreach (Component c in g.components.ToList()) Wake(c);
                }
                else
                {
                    foreach (Component c in g.components.ToList()) Disable(c);
                    foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == g)) co.done = true;
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        private static void Disable(Component c)
        {
            if (c is Behaviour b && b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        internal static GameObject RootOf(Object o) => (o is Component c ? c.gameObject : (GameObject)o).transform.root.gameObject;

        /// <summary>Runs the host's scene builder (or a clone) so that Awake and OnEnable wait until all of it exists.</summary>
        internal static void Build(Action build)
        {
            var list = new List<GameObject>();
            builds.Push(list);
            try { build(); }
            finally { builds.Pop(); }
            foreach (GameObject go in list)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Wake(c);
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{e.InnerException?.GetType().Name} in {c.GetType().Name}.{name}: {e.InnerException?.Message}\n{e.InnerException?.StackTrace}");
            }
        }

        internal static void SendToObject(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToList())
                if (!c.destroyed) Send(c, name, args);
        }

        private static void ForEachBehaviour(Func<MonoBehaviour, bool> when, string message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (!mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && when(mb))
                    Send(mb, message);
        }

        // ---- coroutines and timers ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError($"{e.GetType().Name} in a coroutine of {co.owner.GetType().Name}: {e.Message}\n{e.StackTrace}");
                    co.done = true;
                    return;
                }
                if (!moved) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                co.resumeFrame = Frame + 1;
                if (co.wait is WaitForSeconds w) co.due = Now + w.seconds;
                return;
            }
        }

        private static bool Ready(Coroutine co)
        {
            if (Frame < co.resumeFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Now >= co.due - 1e-4;
                case WaitUntil until: return until.predicate();
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(co => co.owner == owner)) co.done = true;
        }

        internal static Timer AddTimer(Component owner, string method, float delay, float repeat, Action action = null)
        {
            var timer = new Timer { owner = owner, method = method, due = Now + delay, repeat = repeat, action = action };
            Timers.Add(timer);
            return timer;
        }

        internal static void CancelTimers(Component owner, string method)
        {
            foreach (Timer t in Timers.Where(t => t.owner == owner && t.method != null && (method == null || t.method == method)))
                t.done = true;
        }

        // ---- destroy and clone ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0f) AddTimer(null, null, t, -1f, () => destroyQueue.Add(obj)).late = true;
            else destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // A Transform is skipped here without any message, whereas Unity refuses to
                // destroy a Transform and logs an error.
                if (c is Transform) return;
                Disable(c);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) { Behaviours.Remove(mb); StopCoroutines(mb); }
                return;
            }
            var go = (GameObject)obj;
            List<GameObject> tree = Tree(go).ToList();
            foreach (GameObject g in tree) foreach (Component comp in g.components.ToList()) Disable(comp);
            foreach (GameObject g in tree)
                foreach (Component comp in g.components.ToList())
                    if (comp.awoken && !comp.destroyed) Send(comp, "OnDestroy");
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component comp in g.components)
                {
                    comp.destroyed = true;
                    if (comp is MonoBehaviour mb) { Behaviours.Remove(mb); StopCoroutines(mb); }
                }
                Objects.Remove(g);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            // An Object that is neither a GameObject nor a Component, such as a Material, comes
            // back as the same instance here, while Unity's Instantiate returns a new copy of it.
            if (source == null) return original;
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            });
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            bool stayInactive = !source.activeSelf;
            var copy = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer };
            if (stayInactive) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localAngle = source.transform.localAngle;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
                Added(clone);
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t == typeof(Behaviour)) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                if (t.Assembly == typeof(Object).Assembly && typeof(MonoBehaviour).IsSubclassOf(t) || t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsSerializable || value is Delegate) return value;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, type, map);
            return copy;
        }

        // ---- the frame ----
        internal static void RunFrame()
        {
            Frame++;
            Now += Time.deltaTime;
            Input.BeginFrame();
            for (int pass = 0; pass < 3; pass++)
                ForEachBehaviour(mb => !mb.started && (mb.started = true), "Start");
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame while time is not
                // paused, whereas Unity runs them zero or more times per frame as fixed time steps
                // build up.
                ForEachBehaviour(mb => mb.started, "FixedUpdate");
                Physics2D.Step();
            }
            // No LateUpdate message is sent anywhere in this frame, unlike Unity's player loop,
            // which calls LateUpdate after Update.
            ForEachBehaviour(mb => mb.started, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && !co.owner.destroyed && Ready(co)) Step(co);
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
            foreach (Timer t in Timers.ToList().Where(t => !t.late)) Fire(t);
            DG.Tweening.DOTween.Update();
            foreach (Timer t in Timers.ToList().Where(t => t.late)) Fire(t);
            Timers.RemoveAll(t => t.done);
            EndOfFrame();
            SceneManager.ActivatePending();
            Input.EndFrame();
        }

        private static void Fire(Timer t)
        {
            if (t.done || Now < t.due - 1e-4) return;
            if (t.owner is object && t.owner.destroyed) { t.done = true; return; }
            if (t.repeat >= 0f) t.due += Math.Max(t.repeat, FrameTime);
            else t.done = true;
            if (t.action != null) t.action();
            else Send(t.owner, t.method);
        }

        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object next = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(next);
            }
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(root);
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (!mb.destroyed && mb.awoken) Send(mb, message, args);
        }

        /// <summary>Application.Quit: every object goes, kept ones included, and the next start begins clean.</summary>
        internal static void Clear()
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(root);
            EndOfFrame();
            Objects.Clear();
            Behaviours.Clear();
            Timers.Clear();
            coroutines.Clear();
            SceneLoaded = false;
            Time.timeScale = 1f;
            Physics2D.Clear();
            DG.Tweening.DOTween.Clear();
            Cleared?.Invoke();
        }
    }
}
