// Stand-in for the Unity engine: objects, game objects, components and transforms (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = Host.GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map) Host.Remap(pair.Value, map);
            copy.isPrefab = false;
            copy.WakeTree();
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0f) { if (obj) Host.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
        /// <summary>
        /// DontDestroyOnLoad here keeps the root of whatever object is passed, while Unity does so
        /// only for root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { if (obj) Host.GameObjectOf(obj).transform.root.gameObject.keep = true; }
        public static T FindObjectOfType<T>() where T : Object => Host.FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.FindObjectsOfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, isPrefab, keep;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }
        internal GameObject(string name, bool prefab) : this(name) { isPrefab = prefab; }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public bool activeSelf => activeSelfField;
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) WakeTree();
            else if (was && !now) Host.SendTree(this, "OnDisable");
        }

        /// <summary>Runs Awake and OnEnable on behaviours of this active tree that have not had them.</summary>
        internal void WakeTree()
        {
            if (Host.InPrefab(this) || !activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Wake();
            foreach (var child in transform.children.ToArray()) child.gameObject.WakeTree();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelfField = activeSelfField, isPrefab = parent == null };
            if (transform is RectTransform rt) copy.UseRect(new RectTransform { sizeDelta = rt.sizeDelta });
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var cc = c.CloneFor(copy);
                    map[c] = cc;
                }
            foreach (var child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        /// <summary>
        /// This searches children whether they are active or not, while Unity's call without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var mine = GetComponent<T>();
            if (mine != null) return mine;
            foreach (var child in transform.children) { var found = child.gameObject.GetComponentInChildren<T>(); if (found != null) return found; }
            return default;
        }
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.type) == null) AddComponent(rc.type);
            var c = (Component)Activator.CreateInstance(t);
            if (c is RectTransform rect) return UseRect(rect);
            Attach(c);
            Host.Added(c);
            return c;
        }

        /// <summary>A UI object's Transform is a RectTransform: it takes the old one's place, children and parent.</summary>
        RectTransform UseRect(RectTransform rect)
        {
            var old = transform;
            rect.CopyFrom(old);
            rect.gameObject = this;
            components[components.IndexOf(old)] = rect;
            transform = rect;
            foreach (var child in old.children) { child.parentField = rect; rect.children.Add(child); }
            if (old.parentField != null) { var list = old.parentField.children; list[list.IndexOf(old)] = rect; rect.parentField = old.parentField; }
            return rect;
        }

        /// <summary>
        /// Only a whole name matches here, while Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>Engine components copy all their state; scripts copy what Unity would serialize.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = null;
            c.Cloned();
            owner.Attach(c);
            return c;
        }

        /// <summary>Lets an engine component copy what MemberwiseClone would share.</summary>
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (awoken && gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        internal virtual void Wake() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Host.Routine> routines = new List<Host.Routine>();

        internal override void Wake()
        {
            if (!awoken) { awoken = true; Host.Send(this, "Awake"); if (!destroyed && enabled) Host.Send(this, "OnEnable"); }
            else if (enabled) Host.Send(this, "OnEnable");
        }

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)Activator.CreateInstance(GetType());
            // Every public field is copied, even one marked NonSerialized, and references are
            // shared as they are, while Unity skips NonSerialized fields and makes new copies of
            // serializable class values.
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(c, f.GetValue(this));
            c.enabled = enabled;
            owner.Attach(c);
            return c;
        }

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Host.CancelInvokes(this, methodName);
        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public void StopAllCoroutines() { foreach (var r in routines) r.done = true; routines.Clear(); }
    }

    public class Coroutine { internal Host.Routine routine; }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, localEuler, localScaleField = Vector3.one;

        internal void CopyFrom(Transform t) { localPos = t.localPos; localEuler = t.localEuler; localScaleField = t.localScaleField; }

        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.gameObject.name == part); if (t == null) return null; }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; eulerAngles = euler; localScale = DivideScale(scale, p == null ? Vector3.one : p.lossyScale); }
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        static Vector3 DivideScale(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
        public Vector3 lossyScale => parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);

        public Vector3 position
        {
            get => parentField == null ? localPos : parentField.position + parentField.rotation * Vector3.Scale(parentField.lossyScale, localPos);
            set
            {
                if (parentField == null) { localPos = value; return; }
                Vector3 d = value - parentField.position;
                Vector3 pe = parentField.eulerAngles;
                // inverse rotation: undo yaw, then pitch, then roll
                d = Quaternion.Euler(0, -pe.y, 0) * d;
                d = Quaternion.Euler(-pe.x, 0, 0) * d;
                d = Quaternion.Euler(0, 0, -pe.z) * d;
                localPos = DivideScale(d, parentField.lossyScale);
            }
        }
        public Vector3 eulerAngles
        {
            // Parent and local Euler angles are added, which matches Unity's quaternion product
            // only for turns about a single axis.
            get => Normalize(parentField == null ? localEuler : parentField.eulerAngles + localEuler);
            set => localEuler = parentField == null ? value : value - parentField.eulerAngles;
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.euler; }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        static float Wrap(float a) { a %= 360f; if (a < 0) a += 360f; if (a > 359.9995f) a = 0; return a; }
        static Vector3 Normalize(Vector3 e) => new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));

        /// <summary>Turns the position about point by angle degrees around axis (the scripts use the z axis) and the object with it.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float a = angle * Mathf.Deg2Rad * (axis.z >= 0 ? 1 : -1);
            if (axis.z == 0) return;
            Vector3 d = position - point;
            float c = Mathf.Cos(a), s = Mathf.Sin(a);
            position = point + new Vector3(d.x * c - d.y * s, d.x * s + d.y * c, d.z);
            var e = eulerAngles; e.z += angle * (axis.z >= 0 ? 1 : -1); eulerAngles = e;
        }

        internal override Component CloneFor(GameObject owner) => owner.transform;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
