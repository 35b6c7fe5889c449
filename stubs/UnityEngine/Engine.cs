// Stand-in for the Unity player loop: the object registry, script messages found by reflection
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnGUI, physics messages), Invoke timers,
// delayed Destroy and scene loading. Not part of Unity's API: the host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Inv { public MonoBehaviour target; public string method; public float due, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static bool loading;

        /// <summary>Forgets every object and timer, then runs the scripts' start-up methods and loads the first scene.</summary>
        public static void Boot(Assembly scripts, string firstScene)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            all.Clear();
            invokes.Clear();
            doomed.Clear();
            Time.Reset();
            Physics.Reset();
            Input.Feed(Vector3.zero, false);
            PlayerPrefs.Reload();
            foreach (MethodInfo m in scripts.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
            LoadNow(firstScene);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            if (pendingScene != null) LoadNow(pendingScene);
            Time.Advance(dt);
            Input.BeginFrame();
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] is MonoBehaviour mb && !mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // Physics advances once per frame by the frame's delta and no FixedUpdate message is
            // ever sent, whereas Unity steps physics at its fixed timestep, zero or more times a
            // frame, calling FixedUpdate before each step.
            Physics.Step(Time.deltaTime);
            Pass("Update");
            foreach (Inv inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat >= 0f) inv.due += Mathf.Max(inv.repeat, 0.0001f);
                else invokes.Remove(inv);
                if (inv.target) Send(inv.target, inv.method);
            }
            invokes.RemoveAll(i => !i.target);
            Pass("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it for each GUI event, so at least
            // twice a frame for layout and repaint.
            Pass("OnGUI");
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            objects.RemoveAll(g => g.destroyed);
            all.RemoveAll(c => c.destroyed);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Pass(string message)
        {
            foreach (Component c in all.ToList())
                if (c is MonoBehaviour mb && mb.started && Runs(mb)) Send(mb, message);
        }

        /// <summary>Calls a script method by name, as Unity's messages do; an exception is logged and the frame goes on.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + message + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + type.Name + "." + message + ")");
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (go.activeInHierarchy) Send(mb, message, arg);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            all.Add(c);
            if (!loading && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
        }

        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (loading) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => Follows(m.gameObject, go)))
            {
                if (nowActive) Wake(mb);
                else if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
            }
        }

        /// <summary>Whether the object's activity follows top's: every object between them is active itself.</summary>
        static bool Follows(GameObject g, GameObject top)
        {
            for (Transform t = g.transform; t != top.transform; t = t.parent)
                if (!t.gameObject.active) return false;
            return true;
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (loading || !(b is MonoBehaviour mb)) return;
            if (value) Wake(mb);
            else if (mb.awoken) Send(mb, "OnDisable");
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Inv { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Only OnDisable is sent when a script goes away; Unity also sends OnDestroy,
                // which this stub never does.
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                if (!(c is Transform)) c.gameObject.components.Remove(c);
                invokes.RemoveAll(i => i.target == c);
            }
            obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            bool wasLoading = loading;
            loading = true;
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, active = original.active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: fields of the clone still point at the original's objects,
                // components, arrays and lists, whereas Unity copies serialized fields and remaps
                // references inside the cloned hierarchy to the new copies.
                var clone = (Component)c.CloneShallow();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.components.Add(clone);
                all.Add(clone);
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, copy.transform);
            loading = wasLoading;
            return copy;
        }

        internal static void Activate(GameObject go)
        {
            if (go.activeInHierarchy) HierarchyChanged(go, true);
        }

        static void LoadNow(string scene)
        {
            pendingScene = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            all.RemoveAll(c => c.destroyed);
            int first = all.Count;
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (Component c in all.Skip(first).ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && c.gameObject.activeInHierarchy) Wake(mb);
        }
    }
}
