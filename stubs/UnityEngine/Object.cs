// Stand-in for the Unity engine (UnityEngine): objects, components and the hierarchy. It holds
// state and calls the game's scripts the way Unity does; it does not render or simulate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, worldPositionStays);
            if (copy.activeInHierarchy)
            {
                copy.Activate();
            }
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.activeSelfValue = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Local values are copied, so a clone of a child object left without a parent sits at
            // its local offset, where Unity would place it at the original's world position and
            // rotation.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform)
            {
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            foreach (var c in source.components)
            {
                if (!(c is Transform)) CopyFields(c, map[c], map);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields of the game's
        /// scripts, every field of the engine's own data holders; references inside the copied
        /// hierarchy point at their copies.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Assembly == typeof(Object).Assembly && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), f.FieldType, map));
                }
            }
        }

        static object Remap(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var m) ? m : o;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), null, map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, null, map));
                return copy;
            }
            // Other reference values, such as plain serializable class instances, are shared
            // between original and copy; Unity's serializer gives the copy its own instances.
            return value;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens during the call; Unity defers it to the end of the frame, so the
            // object stays usable until then.
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && c.gameObject)
            {
                c.gameObject.components.Remove(c);
                // An enabled behaviour gets no OnDisable before OnDestroy here, as Unity would
                // send it.
                if (c is Behaviour b && b.awoken) PlayerLoop.Call(b, "OnDestroy");
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute { }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keep;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object") : this(name, false, false)
        {
        }

        /// <summary>A RectTransform among the types makes a UI object.</summary>
        public GameObject(string name, params Type[] components) : this(name, false, components.Contains(typeof(RectTransform)))
        {
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            isAsset = asset;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            if (!asset) PlayerLoop.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            if (!value && was) Deactivate();
            activeSelfValue = value;
            if (value && activeInHierarchy) Activate();
        }

        IEnumerable<GameObject> ActiveTree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    foreach (var g in child.gameObject.ActiveTree()) yield return g;
            }
        }

        internal void Activate()
        {
            foreach (var g in ActiveTree().ToList())
            {
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        PlayerLoop.Call(b, "Awake");
                    }
                    if (b.enabled && g.activeInHierarchy) PlayerLoop.Call(b, "OnEnable");
                }
            }
        }

        void Deactivate()
        {
            foreach (var g in ActiveTree().ToList())
            {
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (b.awoken && b.enabled) PlayerLoop.Call(b, "OnDisable");
                    (b as MonoBehaviour)?.coroutines.Clear();
                }
            }
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (var b in components.OfType<Behaviour>().ToList())
            {
                if (b.awoken) PlayerLoop.Call(b, "OnDestroy");
            }
            foreach (var c in components) c.destroyed = true;
            transform.SetParent(null);
            destroyed = true;
            PlayerLoop.objects.Remove(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            InitSerialized(c);
            Attach(c);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.awoken = true;
                PlayerLoop.Call(b, "Awake");
                PlayerLoop.Call(b, "OnEnable");
            }
            return c;
        }

        /// <summary>Unity's serializer gives public lists and arrays an empty value.</summary>
        internal static void InitSerialized(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (var g in ActiveTree())
            {
                var c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<Behaviour>().ToList())
            {
                PlayerLoop.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner?.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            if (PlayerLoop.Advance(co)) coroutines.Add(co);
            return co;
        }
    }
}
