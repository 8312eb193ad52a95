// Stand-in for Unity's UnityEngine (Resources: assets read from Resources/<path>.json, TextAsset files, AsyncOperation), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset()
        {
            cache.Clear();
        }

        internal static IEnumerable<Object> LoadedAssets()
        {
            return new List<Object>(cache.Values);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = LoadAsset(path);
            if (asset == null)
            {
                return null;
            }
            if (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return ((GameObject)asset).GetComponent(systemTypeInstance);
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            string dir = Path.Combine(Host.ResourcesRoot, NormalizePath(path));
            if (!Directory.Exists(dir))
            {
                return result.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file);
                if (ext != ".json" && ext != ".txt" && ext != ".bytes")
                {
                    continue;
                }
                string rel = Path.GetRelativePath(Host.ResourcesRoot, file).Replace('\\', '/');
                rel = rel.Substring(0, rel.Length - ext.Length);
                Object o = Load(rel, systemTypeInstance);
                if (o != null)
                {
                    result.Add(o);
                }
            }
            return result.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                result[i] = (T)all[i];
            }
            return result;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        private static string NormalizePath(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        private static Object LoadAsset(string path)
        {
            string key = NormalizePath(path);
            Object cached;
            if (cache.TryGetValue(key, out cached))
            {
                return cached;
            }
            string file = FindFile(key, ".json");
            if (file != null)
            {
                return AssetReader.Read(key, file, cache);
            }
            file = FindFile(key, ".txt") ?? FindFile(key, ".bytes");
            if (file != null)
            {
                TextAsset text = new TextAsset();
                text.text = File.ReadAllText(file);
                text.name = Path.GetFileName(key);
                cache[key] = text;
                return text;
            }
            return null;
        }

        // The file for a Resources path; falls back to a case-insensitive match, as Unity's lookup is.
        private static string FindFile(string key, string extension)
        {
            string root = Host.ResourcesRoot;
            if (string.IsNullOrEmpty(root) || key.Length == 0)
            {
                return null;
            }
            string exact = Path.Combine(root, key + extension);
            if (File.Exists(exact))
            {
                return exact;
            }
            if (!Directory.Exists(root))
            {
                return null;
            }
            string current = root;
            string[] parts = key.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                string wanted = last ? parts[i] + extension : parts[i];
                string found = null;
                IEnumerable<string> entries = last ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                foreach (string entry in entries)
                {
                    if (string.Equals(Path.GetFileName(entry), wanted, StringComparison.OrdinalIgnoreCase))
                    {
                        found = entry;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                current = found;
            }
            return current;
        }
    }

    // Reads one JSON asset file (see DESIGN.md, "Resources: the JSON asset format").
    internal sealed class AssetReader
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly HashSet<string> nodeKeys = new HashSet<string>
        {
            "name", "layer", "tag", "active", "position", "localPosition", "rotation", "localRotation",
            "eulerAngles", "localEulerAngles", "localScale", "components", "children"
        };

        private readonly string path;
        private GameObject root;

        private AssetReader(string path)
        {
            this.path = path;
        }

        private Exception Error(string message)
        {
            return new InvalidDataException("Resources/" + path + ".json: " + message);
        }

        internal static Object Read(string path, string file, Dictionary<string, Object> cache)
        {
            AssetReader reader = new AssetReader(path);
            JObject json;
            try
            {
                json = JObject.Parse(File.ReadAllText(file));
            }
            catch (JsonException e)
            {
                throw reader.Error("not valid JSON: " + e.Message);
            }
            return reader.ReadAsset(json, cache);
        }

        private Object ReadAsset(JObject json, Dictionary<string, Object> cache)
        {
            string defaultName = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
            if (json["type"] != null && json["components"] == null && json["children"] == null)
            {
                Type t = FindType((string)json["type"]);
                if (!typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                {
                    throw Error("\"type\": " + t.Name + " is not a ScriptableObject or asset class");
                }
                Object asset = NewObject(t);
                asset.name = defaultName;
                cache[path] = asset;
                ApplyFields(asset, json);
                FinishObject(asset);
                return asset;
            }

            List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
            List<KeyValuePair<GameObject, JObject>> nodes = new List<KeyValuePair<GameObject, JObject>>();
            Scene.buildingAsset++;
            try
            {
                root = BuildNode(json, null, defaultName, pending, nodes);
            }
            finally
            {
                Scene.buildingAsset--;
            }
            cache[path] = root;
            foreach (KeyValuePair<GameObject, JObject> node in nodes)
            {
                ApplyTransform(node.Key, node.Value);
            }
            foreach (KeyValuePair<Component, JObject> p in pending)
            {
                ApplyFields(p.Key, p.Value);
            }
            foreach (KeyValuePair<Component, JObject> p in pending)
            {
                if (p.Key is MonoBehaviour)
                {
                    Serialization.FillNulls(p.Key, 0);
                }
            }
            return root;
        }

        private Object NewObject(Type t)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                return ScriptableObject.CreateRaw(t);
            }
            if (t.IsAbstract)
            {
                throw Error(t.Name + " is abstract");
            }
            return (Object)Serialization.NewInstance(t);
        }

        private void FinishObject(Object asset)
        {
            if (asset is ScriptableObject)
            {
                Serialization.FillNulls(asset, 0);
                Scene.ScriptableObjectCreated((ScriptableObject)asset);
            }
        }

        private Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw Error("missing \"type\"");
            }
            Type t = TypeLookup.Find(name);
            if (t == null)
            {
                throw Error("unknown type '" + name + "'");
            }
            return t;
        }

        private GameObject BuildNode(JObject node, Transform parent, string defaultName, List<KeyValuePair<Component, JObject>> pending, List<KeyValuePair<GameObject, JObject>> nodes)
        {
            foreach (JProperty p in node.Properties())
            {
                if (!nodeKeys.Contains(p.Name))
                {
                    throw Error("unknown GameObject key '" + p.Name + "'");
                }
            }
            GameObject go = new GameObject(node["name"] != null ? (string)node["name"] : defaultName);
            go.transform.AttachTo(parent);
            if (node["layer"] != null)
            {
                go.layer = (int)node["layer"];
            }
            if (node["tag"] != null)
            {
                go.tag = (string)node["tag"];
            }
            if (node["active"] != null)
            {
                go.activeSelfFlag = (bool)node["active"];
            }
            nodes.Add(new KeyValuePair<GameObject, JObject>(go, node));
            JArray components = node["components"] as JArray;
            if (components != null)
            {
                foreach (JToken token in components)
                {
                    JObject c = token as JObject;
                    if (c == null)
                    {
                        throw Error("a component of '" + go.name + "' is not an object");
                    }
                    Type t = FindType((string)c["type"]);
                    if (t == typeof(Transform))
                    {
                        pending.Add(new KeyValuePair<Component, JObject>(go.transform, c));
                        continue;
                    }
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                    {
                        throw Error("'" + t.Name + "' on '" + go.name + "' is not a component class");
                    }
                    pending.Add(new KeyValuePair<Component, JObject>(go.AddComponentInternal(t, false), c));
                }
            }
            JArray children = node["children"] as JArray;
            if (children != null)
            {
                foreach (JToken token in children)
                {
                    JObject child = token as JObject;
                    if (child == null)
                    {
                        throw Error("a child of '" + go.name + "' is not an object");
                    }
                    BuildNode(child, go.transform, "GameObject", pending, nodes);
                }
            }
            return go;
        }

        private void ApplyTransform(GameObject go, JObject node)
        {
            Transform t = go.transform;
            if (node["localPosition"] != null)
            {
                t.localPosition = (Vector3)Convert(node["localPosition"], typeof(Vector3), "localPosition");
            }
            if (node["position"] != null)
            {
                t.position = (Vector3)Convert(node["position"], typeof(Vector3), "position");
            }
            if (node["localRotation"] != null)
            {
                t.localRotation = (Quaternion)Convert(node["localRotation"], typeof(Quaternion), "localRotation");
            }
            if (node["localEulerAngles"] != null)
            {
                t.localEulerAngles = (Vector3)Convert(node["localEulerAngles"], typeof(Vector3), "localEulerAngles");
            }
            if (node["rotation"] != null)
            {
                t.rotation = (Quaternion)Convert(node["rotation"], typeof(Quaternion), "rotation");
            }
            if (node["eulerAngles"] != null)
            {
                t.eulerAngles = (Vector3)Convert(node["eulerAngles"], typeof(Vector3), "eulerAngles");
            }
            if (node["localScale"] != null)
            {
                t.localScale = (Vector3)Convert(node["localScale"], typeof(Vector3), "localScale");
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, AnyInstance);
                if (f != null && !f.IsInitOnly && !f.IsLiteral)
                {
                    return f;
                }
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, AnyInstance);
                if (p != null && p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null)
                {
                    return p;
                }
            }
            return null;
        }

        // Sets the fields (or, failing a field, settable properties) named in a JSON object; "type" is skipped.
        private void ApplyFields(object target, JObject json)
        {
            Type type = target.GetType();
            foreach (JProperty p in json.Properties())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                MemberInfo m = FindMember(type, p.Name);
                if (m == null)
                {
                    throw Error(type.Name + " has no field or property '" + p.Name + "'");
                }
                string where = type.Name + "." + p.Name;
                if (m is FieldInfo)
                {
                    FieldInfo f = (FieldInfo)m;
                    f.SetValue(target, Convert(p.Value, f.FieldType, where));
                }
                else
                {
                    PropertyInfo prop = (PropertyInfo)m;
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, where));
                }
            }
        }

        private static readonly Dictionary<Type, string[]> positional = new Dictionary<Type, string[]>
        {
            { typeof(Vector2), new[] { "x", "y" } },
            { typeof(Vector3), new[] { "x", "y", "z" } },
            { typeof(Vector4), new[] { "x", "y", "z", "w" } },
            { typeof(Quaternion), new[] { "x", "y", "z", "w" } },
            { typeof(Color), new[] { "r", "g", "b", "a" } },
            { typeof(Color32), new[] { "r", "g", "b", "a" } },
            { typeof(Rect), new[] { "x", "y", "width", "height" } }
        };

        private object Convert(JToken token, Type t, string where)
        {
            try
            {
                return ConvertValue(token, t, where);
            }
            catch (InvalidDataException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw Error(where + ": cannot read " + token.ToString(Formatting.None) + " as " + t.Name + " (" + e.Message + ")");
            }
        }

        private object ConvertValue(JToken token, Type t, string where)
        {
            if (token.Type == JTokenType.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return ResolveObject(token, t, where);
            }
            if (t.IsEnum)
            {
                if (token.Type == JTokenType.String)
                {
                    return Enum.Parse(t, (string)token);
                }
                return Enum.ToObject(t, token.Value<long>());
            }
            if (t == typeof(string))
            {
                return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                return token.ToObject(t);
            }
            if (t.IsArray || Serialization.IsListType(t))
            {
                JArray array = token as JArray;
                if (array == null)
                {
                    throw Error(where + ": expected a list");
                }
                Type e = Serialization.ElementType(t);
                List<object> items = new List<object>();
                for (int i = 0; i < array.Count; i++)
                {
                    items.Add(Convert(array[i], e, where + "[" + i + "]"));
                }
                if (t.IsArray)
                {
                    Array result = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        result.SetValue(items[i], i);
                    }
                    return result;
                }
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            string[] names;
            if (positional.TryGetValue(t, out names))
            {
                object boxed = Activator.CreateInstance(t);
                if (t == typeof(Color))
                {
                    boxed = new Color(0f, 0f, 0f, 1f);
                }
                else if (t == typeof(Color32))
                {
                    boxed = new Color32(0, 0, 0, 255);
                }
                else if (t == typeof(Quaternion))
                {
                    boxed = Quaternion.identity;
                }
                JArray array = token as JArray;
                if (array != null)
                {
                    if (array.Count > names.Length)
                    {
                        throw Error(where + ": too many values for a " + t.Name);
                    }
                    JObject asObject = new JObject();
                    for (int i = 0; i < array.Count; i++)
                    {
                        asObject[names[i]] = array[i];
                    }
                    token = asObject;
                }
                JObject obj = token as JObject;
                if (obj == null)
                {
                    throw Error(where + ": expected an object for a " + t.Name);
                }
                ApplyFields(boxed, obj);
                return boxed;
            }
            if (Serialization.IsCustomSerializable(t) || (t.Namespace == "UnityEngine" && !t.IsAbstract && token is JObject))
            {
                JObject obj = token as JObject;
                if (obj == null)
                {
                    throw Error(where + ": expected an object for a " + t.Name);
                }
                object instance = Serialization.NewInstance(t);
                ApplyFields(instance, obj);
                return instance;
            }
            return token.ToObject(t);
        }

        private Object ResolveObject(JToken token, Type t, string where)
        {
            JObject obj = token as JObject;
            if (obj == null)
            {
                throw Error(where + ": a reference must be {\"ref\": ...}, {\"asset\": ...} or an inline object");
            }
            Object result;
            if (obj["ref"] != null)
            {
                if (root == null)
                {
                    throw Error(where + ": {\"ref\"} needs a GameObject file");
                }
                string refPath = (string)obj["ref"];
                Transform found = refPath.Length == 0 ? root.transform : root.transform.Find(refPath);
                if (found == null)
                {
                    throw Error(where + ": no child '" + refPath + "'");
                }
                result = found.gameObject;
            }
            else if (obj["asset"] != null)
            {
                string assetPath = (string)obj["asset"];
                result = Resources.Load(assetPath);
                if (result == null)
                {
                    throw Error(where + ": no asset Resources/" + assetPath);
                }
            }
            else
            {
                // An inline asset such as {"name": "Click", "length": 0.2} for an AudioClip.
                Type it = obj["type"] != null ? FindType((string)obj["type"]) : t;
                if (typeof(Component).IsAssignableFrom(it) || it == typeof(GameObject) || it.IsAbstract || !t.IsAssignableFrom(it))
                {
                    throw Error(where + ": a " + t.Name + " must be {\"ref\": ...} or {\"asset\": ...}");
                }
                Object inline = NewObject(it);
                ApplyFields(inline, obj);
                FinishObject(inline);
                return inline;
            }
            foreach (JProperty p in obj.Properties())
            {
                if (p.Name != "ref" && p.Name != "asset" && p.Name != "component")
                {
                    throw Error(where + ": unknown reference key '" + p.Name + "'");
                }
            }
            if (obj["component"] != null)
            {
                GameObject go = result as GameObject;
                if (go == null)
                {
                    throw Error(where + ": \"component\" needs a GameObject");
                }
                Type ct = FindType((string)obj["component"]);
                result = go.GetComponent(ct);
                if (result == null)
                {
                    throw Error(where + ": '" + go.name + "' has no " + ct.Name);
                }
            }
            if (t.IsInstanceOfType(result))
            {
                return result;
            }
            if (result is GameObject && typeof(Component).IsAssignableFrom(t))
            {
                Component c = ((GameObject)result).GetComponent(t);
                if (c == null)
                {
                    throw Error(where + ": '" + result.name + "' has no " + t.Name);
                }
                return c;
            }
            if (result is Component && t == typeof(GameObject))
            {
                return ((Component)result).gameObject;
            }
            throw Error(where + ": a " + result.GetType().Name + " is not a " + t.Name);
        }
    }
}
