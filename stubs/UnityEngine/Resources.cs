// Stand-in for the Unity engine's Resources.Load: text assets from Resources/<path>, prefabs from
// Resources/<path>.yaml (a name, components by class name with their serialized fields, children),
// and a blank placeholder named after the path for anything else (art, sound, absent prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using YamlDotNet.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            string file = Path.Combine(Root, path);
            if (File.Exists(file)) return Load<TextAsset>(path);
            if (File.Exists(file + ".yaml")) return Load<GameObject>(path);
            // This stub finds only text and prefab files, so art and sound give null here. Unity
            // loads any asset type from Resources.
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (loaded.TryGetValue(key, out var cached)) return (T)cached;
            Object result;
            string file = Path.Combine(Root, path);
            if (typeof(T) == typeof(TextAsset))
            {
                result = File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
            }
            else if (typeof(T) == typeof(GameObject))
            {
                // A missing prefab gives a blank object here, and any other type gives a new
                // placeholder named after the path. Unity's Resources.Load returns null for an
                // asset that is not found.
                result = File.Exists(file + ".yaml")
                    ? Prefab(new Deserializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(file + ".yaml")))
                    : new GameObject(Path.GetFileName(path), true, false);
            }
            else
            {
                result = (Object)Activator.CreateInstance(typeof(T), true);
                result.name = path;
            }
            loaded[key] = result;
            return (T)result;
        }

        static GameObject Prefab(Dictionary<string, object> node)
        {
            var fields = new List<Action>();
            GameObject root = Build(node, null, fields);
            foreach (var set in fields) set();
            return root;
        }

        static GameObject Build(Dictionary<string, object> node, Transform parent, List<Action> fields)
        {
            var components = node.TryGetValue("components", out var c) ? (Dictionary<object, object>)c : new Dictionary<object, object>();
            var go = new GameObject((string)node["name"], true, components.ContainsKey("RectTransform"));
            go.transform.SetParent(parent, false);
            if (node.TryGetValue("tag", out var tag)) go.tag = (string)tag;
            if (node.TryGetValue("active", out var active)) go.activeSelfValue = bool.Parse((string)active);
            if (node.TryGetValue("position", out var pos)) go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), go);
            foreach (var entry in components)
            {
                Type type = FindType((string)entry.Key);
                Component component = type == typeof(RectTransform) ? go.transform : (Component)Activator.CreateInstance(type, true);
                if (component != go.transform)
                {
                    GameObject.InitSerialized(component);
                    go.Attach(component);
                }
                foreach (var field in (entry.Value as Dictionary<object, object>) ?? new Dictionary<object, object>())
                {
                    FieldInfo f = type.GetField((string)field.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    fields.Add(() => f.SetValue(component, Convert(field.Value, f.FieldType, go)));
                }
            }
            if (node.TryGetValue("children", out var children))
            {
                foreach (Dictionary<object, object> child in (List<object>)children)
                {
                    Build(child.ToDictionary(k => (string)k.Key, k => k.Value), go.transform, fields);
                }
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? typeof(Resources).Assembly.GetTypes().First(t => t.Name == name);
        }

        /// <summary>A reference names a child path ("." for the object itself) and takes that
        /// object's component of the field's type; art names a path for a placeholder.</summary>
        static object Convert(object value, Type type, GameObject owner)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                string path = (string)value;
                Transform t = path == "." ? owner.transform : owner.transform.Find(path) ?? owner.transform.root.Find(path);
                return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return typeof(Resources).GetMethods().First(m => m.Name == "Load" && m.IsGenericMethodDefinition)
                    .MakeGenericMethod(type).Invoke(null, new object[] { (string)value });
            }
            if (type.IsArray || (type.IsGenericType && typeof(IList).IsAssignableFrom(type)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = ((List<object>)value).Select(v => Convert(v, element, owner)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
            {
                var n = ((List<object>)value).Select(v => float.Parse((string)v, CultureInfo.InvariantCulture)).ToList();
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Count > 3 ? n[3] : 1);
                var v3 = new Vector3(n[0], n[1], n.Count > 2 ? n[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)v3 : v3;
            }
            if (type.IsEnum) return Enum.Parse(type, (string)value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
