// Stand-in for Unity's UnityEngine (Resources: assets read from Resources/<path>.json, AsyncOperation), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset()
        {
            cache.Clear();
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

        /// <summary>
        /// Returns a new operation without unloading anything and leaves the cache as it is, unlike
        /// Unity, which frees assets that are no longer referenced; in this stub only Reset empties
        /// the cache.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        private static Object LoadAsset(string path)
        {
            Object cached;
            if (cache.TryGetValue(path, out cached))
            {
                return cached;
            }
            string file = Path.Combine(Host.ResourcesRoot, path + ".json");
            return File.Exists(file) ? AssetReader.Read(path, file, cache) : null;
        }
    }

    // Reads one JSON asset file: a GameObject ({"name", "components": [{"type", fields}], "children"}) or a
    // ScriptableObject ({"type", fields}).
    internal sealed class AssetReader
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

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
            return new AssetReader(path).ReadAsset(JObject.Parse(File.ReadAllText(file)), cache);
        }

        private Object ReadAsset(JObject json, Dictionary<string, Object> cache)
        {
            string defaultName = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
            if (json["type"] != null)
            {
                Object asset = ScriptableObject.CreateRaw(FindType((string)json["type"]));
                asset.name = defaultName;
                cache[path] = asset;
                ApplyFields(asset, json);
                Serialization.FillNulls(asset, 0);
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

        private Type FindType(string name)
        {
            Type t = TypeLookup.Find(name);
            if (t == null)
            {
                throw Error("unknown type '" + name + "'");
            }
            return t;
        }

        private GameObject BuildNode(JObject node, Transform parent, string defaultName, List<KeyValuePair<Component, JObject>> pending, List<KeyValuePair<GameObject, JObject>> nodes)
        {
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
                foreach (JObject c in components)
                {
                    pending.Add(new KeyValuePair<Component, JObject>(go.AddComponentInternal(FindType((string)c["type"]), false), c));
                }
            }
            JArray children = node["children"] as JArray;
            if (children != null)
            {
                foreach (JObject child in children)
                {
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
            if (node["localEulerAngles"] != null)
            {
                t.localRotation = Quaternion.Euler((Vector3)Convert(node["localEulerAngles"], typeof(Vector3), "localEulerAngles"));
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

        // Numbers, strings and enums by name as Newtonsoft reads them; lists, [Serializable] classes
        // (the UnityEngine value types among them) and object references field by field.
        private object Convert(JToken token, Type t, string where)
        {
            if (token.Type == JTokenType.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return ResolveObject((JObject)token, t, where);
            }
            if (t.IsArray || Serialization.IsListType(t))
            {
                JArray array = (JArray)token;
                Type e = Serialization.ElementType(t);
                IList list = t.IsArray ? Array.CreateInstance(e, array.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < array.Count; i++)
                {
                    object item = Convert(array[i], e, where + "[" + i + "]");
                    if (t.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (Serialization.IsCustomSerializable(t))
            {
                object instance = Serialization.NewInstance(t);
                ApplyFields(instance, (JObject)token);
                return instance;
            }
            return token.ToObject(t);
        }

        // {"ref": "Child/Path"} inside this file or {"asset": "Resources/path"}, either with "component": "ClassName".
        private Object ResolveObject(JObject obj, Type t, string where)
        {
            Object result;
            if (obj["ref"] != null)
            {
                string refPath = (string)obj["ref"];
                Transform found = refPath.Length == 0 ? root.transform : root.transform.Find(refPath);
                if (found == null)
                {
                    throw Error(where + ": no child '" + refPath + "'");
                }
                result = found.gameObject;
            }
            else
            {
                string assetPath = (string)obj["asset"];
                result = Resources.Load(assetPath);
                if (result == null)
                {
                    throw Error(where + ": no asset Resources/" + assetPath);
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
