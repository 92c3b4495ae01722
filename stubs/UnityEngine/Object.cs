// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// RectTransform, Behaviour and MonoBehaviour, with destroyed objects comparing equal to null,
// hierarchy cloning, component lookups and the coroutine and invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity's ToString gives the name followed by the type name in parentheses; this stub
        /// gives the bare name.
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame, children with it.
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        /// <summary>
        /// Unity's GetComponentInParent without an includeInactive argument looks only at active
        /// game objects, whereas this stub climbs through inactive ancestors too, so a parent that
        /// has been switched off can still answer here.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parentTransform)
            {
                T c = t.go.GetComponent<T>();
                if (c is not null) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; OnEnabledChanged(); }
        }
        public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
        internal virtual void OnEnabledChanged() { }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
        internal double resumeAt;
    }

    class Invoke
    {
        internal string methodName;
        internal double next, rate;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal List<Invoke> invokes = new List<Invoke>();

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine to its next yield; WaitForSeconds resumes on the first frame after t.
        internal void Step(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            finally { if (!more) coroutines.Remove(c); }
            if (!more) return;
            c.resumeAt = Engine.time + (c.routine.Current is WaitForSeconds w ? w.seconds : Engine.FrameStep / 2);
        }

        public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.methodName == methodName);
        public void StopAllCoroutines() => coroutines.Clear();

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Invoke { methodName = methodName, next = Engine.time + time, rate = repeatRate });
        public bool IsInvoking(string methodName) => invokes.Any(i => i.methodName == methodName);
        public void CancelInvoke() => invokes.Clear();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, false) { }
        // A RectTransform among the types replaces the plain Transform, as in Unity.
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parentTransform is null || transform.parentTransform.go.activeInHierarchy);

        internal GameObject root { get { Transform t = transform; while (t.parentTransform is not null) t = t.parentTransform; return t.go; } }
        internal bool inScene => !destroyed && !root.isPrefab;

        // Marks a built object as a prefab asset: it never runs and is only a source for Instantiate.
        public void MarkAsPrefab() { isPrefab = true; }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Self first, then children depth first; inactive children only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive, true);
            return found.ToArray();
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        void Collect<T>(List<T> found, bool includeInactive, bool self)
        {
            if (!self && !includeInactive && !activeSelf) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.go.Collect(found, includeInactive, false);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.go.Subtree()) yield return g;
        }

        /// <summary>
        /// Unity throws when the tag is not defined in the project's tag list, while this stub
        /// accepts any string and gives an empty array for an unknown tag; it also skips prefabs
        /// and destroyed objects.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy && g.inScene).ToArray();
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 up => rotation * Vector3.up;

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        internal Vector3 InverseTransformPoint(Vector3 p) => Vector3.Unscale(Quaternion.Inverse(rotation) * (p - position), lossyScale);

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform is null ? Engine.roots.IndexOf(go) : parentTransform.children.IndexOf(this);
        public void SetAsLastSibling()
        {
            // Unity's SetAsLastSibling also reorders root objects in the scene; here a root object
            // keeps its place in the roots list.
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        // Keeps the world pose and appends as the last child; a cycle is refused.
        public void SetParent(Transform newParent)
        {
            for (Transform t = newParent; t is not null; t = t.parentTransform)
                if (ReferenceEquals(t, this)) return;
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(newParent);
            position = pos;
            rotation = rot;
            localScale = newParent is null ? scale : Vector3.Unscale(scale, newParent.lossyScale);
            Engine.ActiveChanged(go, was);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform is null) Engine.roots.Remove(go); else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is null) Engine.roots.Add(go); else newParent.children.Add(this);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            // Unity's anchoredPosition is measured from the anchor reference point, so it depends
            // on the anchors and pivot; here it is just the x and y of localPosition, with z kept.
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
