// Stand-in for the Unity player loop, not part of Unity's API: the host program hands it the
// scene builder, runs frames of a fixed step, and reads the trace of what a player would hear or
// see leave the screen. Awake, Start, FixedUpdate, Update, OnTriggerEnter2D, coroutines, invokes,
// deferred Destroy and scene reloads are driven here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        // Builds the scene; Application.LoadLevel calls it again.
        public static Action SceneBuilder;
        public static bool QuitRequested { get; set; }
        public static TextWriter Output = Console.Out;
        public static readonly List<string> TraceLog = new List<string>();

        internal static double time;
        internal static bool building, reloadRequested;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<AudioSource> delayedSounds = new List<AudioSource>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(double at, Object obj)> timedDestroy = new List<(double, Object)>();

        public static void Trace(string what)
        {
            string line = FormattableString.Invariant($"[{time,7:0.00}] {what}");
            TraceLog.Add(line);
            Output?.WriteLine(line);
        }

        // The scene's objects in hierarchy order, prefabs left out.
        public static IEnumerable<GameObject> AllObjects() => roots.Where(r => !r.isPrefab).ToArray().SelectMany(r => r.Subtree());

        // Destroys every object, builds the scene again and wakes it; statics stay as they are.
        public static void LoadScene()
        {
            foreach (GameObject g in roots.ToArray()) MarkDestroyed(g);
            roots.Clear(); behaviours.Clear(); colliders.Clear(); cameras.Clear(); delayedSounds.Clear();
            toDestroy.Clear(); timedDestroy.Clear();
            Physics2D.Reset();
            reloadRequested = false;
            building = true;
            try { SceneBuilder(); } finally { building = false; }
            Trace("scene loaded " + Application.loadedLevel);
            foreach (GameObject r in roots.ToArray()) if (r.inScene) WakeSubtree(r);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameStep); n > 0 && !QuitRequested; n--) Frame();
        }

        public static void Frame()
        {
            time += FrameStep;
            Time.time = (float)time;
            Time.deltaTime = FrameStep;
            RunStarts();
            // Exactly one FixedUpdate runs per frame, at the same step as Update; Unity may run it
            // zero or several times in a frame.
            ForEachRunning(b => Call(b, "FixedUpdate"));
            Physics2D.Step();
            ForEachRunning(b => Call(b, "Update"));
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!b.destroyed && b.coroutines.Contains(c) && time >= c.resumeAt - 1e-6) Guard(() => b.Step(c));
                foreach (Invoke i in b.invokes.ToArray())
                    while (!b.destroyed && b.invokes.Contains(i) && time >= i.next - 1e-6)
                    {
                        i.next += i.rate;
                        Guard(() => FindMethod(b.GetType(), i.methodName).Invoke(b, null));
                    }
            }
            foreach (AudioSource a in delayedSounds.ToArray()) a.StartIfDue();
            foreach (var t in timedDestroy.ToArray())
                if (time >= t.at - 1e-6) { timedDestroy.Remove(t); toDestroy.Add(t.obj); }
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            if (reloadRequested) LoadScene();
        }

        static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled && b.go.inScene)
                    {
                        b.started = true;
                        again = true;
                        Call(b, "Start");
                    }
            }
        }

        static void ForEachRunning(Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled && b.go.inScene) act(b);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t is not null && m is null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m is null) return;
            Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        public static void Guard(Action act)
        {
            try { act(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException is not null) e = e.InnerException;
                Trace("exception " + e.GetType().Name + ": " + e.Message);
            }
        }

        // Sent to every script on the object, enabled or not.
        internal static void SendMessage(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                if (b.awoken && !b.destroyed) Call(b, message, arg);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider2D col) colliders.Add(col);
            if (c is Camera cam) cameras.Add(cam);
            if (!building && c.go.activeInHierarchy && c.go.inScene) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (c is AudioSource a && a.playOnAwake && !a.awoken) { a.awoken = true; a.Play(); }
        }

        static void WakeSubtree(GameObject g)
        {
            foreach (GameObject o in g.Subtree())
                if (o.activeInHierarchy && !o.destroyed)
                    foreach (Component c in o.components.ToArray()) Wake(c);
        }

        // Activation wakes objects; deactivation stops their coroutines.
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || building || !g.inScene) return;
            if (now) WakeSubtree(g);
            else foreach (GameObject o in g.Subtree()) foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>()) b.StopAllCoroutines();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0) timedDestroy.Add((time + t, obj)); else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                c.go.components.Remove(c);
                Forget(c);
                return;
            }
            var g = (GameObject)obj;
            Transform p = g.transform.parentTransform;
            if (p is null) roots.Remove(g); else p.children.Remove(g.transform);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (GameObject o in g.Subtree())
            {
                o.destroyed = true;
                foreach (Component c in o.components) Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) { behaviours.Remove(b); b.coroutines.Clear(); b.invokes.Clear(); }
            if (c is Collider2D col) colliders.Remove(col);
            if (c is Camera cam) cameras.Remove(cam);
        }

        // Copies the whole hierarchy: public fields of scripts and the state of engine components,
        // with references into the copied hierarchy pointed at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject CloneObject(GameObject from, Transform parent)
            {
                var to = new GameObject(from.name, from.transform is RectTransform) { tag = from.tag };
                if (!from.activeSelf) to.SetActive(false);
                to.transform.Attach(parent);
                to.transform.localPosition = from.transform.localPosition;
                to.transform.localRotation = from.transform.localRotation;
                to.transform.localScale = from.transform.localScale;
                map[from] = to;
                map[from.transform] = to.transform;
                foreach (Component c in from.components.Skip(1))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = to;
                    to.components.Add(copy);
                    map[c] = copy;
                    pairs.Add((c, copy));
                }
                foreach (Transform child in from.transform.children.ToArray()) CloneObject(child.go, to.transform);
                return to;
            }
            bool wasBuilding = building;
            building = true;
            GameObject root = CloneObject(src, null);
            root.name = src.name + "(Clone)";
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation; }
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
                Added(to);
            }
            building = wasBuilding;
            if (!building) WakeSubtree(root);
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = t.Assembly == typeof(Engine).Assembly;
                    // Unlike Unity's Instantiate, private script fields marked SerializeField are
                    // not copied, because only public fields of scripts are.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engineField || f.IsPublic) || f.IsInitOnly) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case Events.UnityEvent e: return e.Remap(map);
                default: return value;
            }
        }
    }
}
