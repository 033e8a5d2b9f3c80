// Stand-in for the engine's object model (no rendering): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => a is null ? Dead(b) : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";
        public static void Destroy(Object o, float t = 0) => Engine.Destroy(o, t);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        bool _active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            comps.Add(transform = new Transform { gameObject = this });
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            Engine.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var q in r.types)
                    if (q != null && GetComponent(q) == null) AddComponent(q);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform is RectTransform || type == typeof(Transform)) return transform;
                var rt = new RectTransform { gameObject = this };
                transform.MoveTo(rt);
                return comps[0] = transform = rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour m) Engine.Added(m);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }

        void Collect<T>(List<T> l, bool all)
        {
            if (!all && !activeInHierarchy) return;
            l.AddRange(comps.OfType<T>());
            foreach (var ch in transform.children) ch.gameObject.Collect(l, all);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t is not null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    var c = t.gameObject.GetComponent<T>();
                    if (c != null) return c;
                }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) got |= Engine.Call(m, methodName, value);
            if (!got) Debug.LogError("No script on " + name + " has a " + methodName + " method for the message.");
        }

        /// <summary>
        /// Matches the whole name exactly. Unity also treats a name that contains '/' as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour m) Engine.EnabledChanged(m); }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, _parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Keeps the world position and rotation but not the world scale, because localScale is
            // left as it was. Unity also adjusts the local scale to preserve the world scale.
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.Changed(gameObject, was);
        }

        internal void MoveTo(Transform n)
        {
            n.localPosition = localPosition; n.localRotation = localRotation; n.localScale = localScale;
            n._parent = _parent;
            if (_parent is not null) _parent.children[_parent.children.IndexOf(this)] = n;
            foreach (var c in children) { c._parent = n; n.children.Add(c); }
            destroyed = true;
        }

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent is null ? v : _parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(localRotation) * ((_parent is null ? p : _parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
