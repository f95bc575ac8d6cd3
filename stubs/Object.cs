// Stand-in for the Unity engine (not the engine itself): objects, game objects, components and
// transforms, written from what the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Destroys at once and sends OnDisable but never OnDestroy. Unity defers destruction to
        /// the end of the frame and calls OnDestroy. A Transform is only marked destroyed here,
        /// where Unity refuses to destroy it and reports an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !(c is Transform)) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CloneTree(map);
            copy.transform.localPosition = source.transform.position;
            Engine.AddRoot(copy, Engine.RootKind.Scene);
            copy.SendAwake();
            return (T)map[original];
        }

        /// <summary>
        /// Keeping a child keeps its whole root here. Unity accepts only root objects and warns for
        /// others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            Engine.AddRoot(go.transform.Root.gameObject, Engine.RootKind.Kept);
        }

        /// <summary>
        /// Can return a component of an inactive object, which Unity skips.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.LiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.AddRoot(this, Engine.RootKind.Scene);
        }

        public Transform transform => (Transform)components[0];
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            if (component is RectTransform rect)
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                var old = transform;
                rect.localPosition = old.localPosition;
                rect.localScale = old.localScale;
                rect.parentTransform = old.parentTransform;
                rect.children.AddRange(old.children);
                foreach (var child in rect.children) child.parentTransform = rect;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
                components[0] = rect;
            }
            else components.Add(component);
            if (Engine.IsLive(this) && activeInHierarchy && component is MonoBehaviour mb) mb.Awake();
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) SendDisable();
            active = value;
            if (value) SendAwake();
        }

        /// <summary>
        /// A name with slashes is compared whole here, where Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var go in child.gameObject.Tree()) yield return go;
        }

        internal void SendAwake()
        {
            if (!Engine.IsLive(this) || !activeInHierarchy) return;
            foreach (var mb in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                mb.Awake();
        }

        private void SendDisable()
        {
            if (!Engine.IsLive(this) || !activeInHierarchy) return;
            foreach (var mb in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
            {
                if (mb.enabled) Engine.Send(mb, "OnDisable");
                Engine.StopCoroutinesOf(mb);
            }
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb && Engine.IsLive(this) && activeInHierarchy)
            {
                if (mb.enabled) Engine.Send(mb, "OnDisable");
                Engine.StopCoroutinesOf(mb);
            }
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            SendDisable();
            var parent = transform.parentTransform;
            if (parent != null) parent.children.Remove(transform);
            transform.parentTransform = null;
            Engine.RemoveRoot(this);
            foreach (var go in Tree().ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
        }

        /// <summary>Copies this hierarchy; map gets each original object and component with its copy.</summary>
        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component from, Component to)>();
            var copy = CloneNode(null, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            return copy;
        }

        private GameObject CloneNode(Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name, false) { tag = tag, active = active };
            map[this] = copy;
            foreach (var c in components)
            {
                Component cc;
                if (c is Transform t)
                {
                    if (t is RectTransform) copy.AddComponent<RectTransform>();
                    cc = copy.transform;
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localScale = t.localScale;
                    copy.transform.rotation = t.rotation;
                }
                else
                {
                    cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    pairs.Add((c, cc));
                }
                map[c] = cc;
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (var child in transform.children) child.gameObject.CloneNode(copy.transform, map, pairs);
            return copy;
        }

        /// <summary>
        /// Lists and other reference values that are not engine objects are shared with the
        /// original, and private [SerializeField] fields are skipped. Unity's serialization gives
        /// the clone its own copies of both.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Scripts get their public fields copied; the engine's own parts get their plain state.
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (var type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engineType ? BindingFlags.NonPublic : 0);
                foreach (var field in type.GetFields(flags))
                {
                    var value = field.GetValue(from);
                    if (value is Object o) value = map.TryGetValue(o, out var mapped) ? mapped : o;
                    else if (engineType && value != null && !field.FieldType.IsValueType && !(value is string)) continue;
                    field.SetValue(to, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>
        /// Turning a script on sends no OnEnable here, unlike Unity; only turning it off sends
        /// OnDisable.
        /// </summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!value && this is MonoBehaviour mb && Engine.IsLive(gameObject) && gameObject.activeInHierarchy)
                    Engine.Send(mb, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Awake the first time, then OnEnable each time the script comes alive.</summary>
        internal void Awake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (enabled) Engine.Send(this, "OnEnable");
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        internal Vector3 LossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.LossyScale, localScale);

        /// <summary>
        /// The parent's rotation plays no part here. In Unity, the world position also turns with
        /// the parent's rotation.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.LossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                var s = parentTransform.LossyScale;
                var d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.AddRoot(gameObject, Engine.RootKind.Scene);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
