// Stand-in for Unity's UnityEngine (PlayerPrefs: a key/value store kept in one JSON file), written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error)
            : base(error)
        {
        }
    }

    public static class PlayerPrefs
    {
        // Values are string, int (long in the file) or float (double in the file).
        private static Dictionary<string, object> store;

        private static Dictionary<string, object> Store
        {
            get
            {
                if (store == null)
                {
                    store = Load();
                }
                return store;
            }
        }

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            string path = Host.PrefsPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return result;
            }
            JObject root = JObject.Parse(File.ReadAllText(path));
            foreach (JProperty p in root.Properties())
            {
                switch (p.Value.Type)
                {
                    case JTokenType.Integer:
                        result[p.Name] = p.Value.Value<int>();
                        break;
                    case JTokenType.Float:
                        result[p.Name] = p.Value.Value<float>();
                        break;
                    case JTokenType.Null:
                        break;
                    default:
                        result[p.Name] = p.Value.ToString();
                        break;
                }
            }
            return result;
        }

        internal static void Reset()
        {
            store = null;
        }

        public static void Save()
        {
            string path = Host.PrefsPath;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            JObject root = new JObject();
            foreach (KeyValuePair<string, object> kv in Store)
            {
                root[kv.Key] = JToken.FromObject(kv.Value);
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(path, root.ToString(Formatting.Indented));
        }

        public static bool HasKey(string key)
        {
            return Store.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Store.Remove(key);
        }

        public static void DeleteAll()
        {
            Store.Clear();
        }

        public static void SetString(string key, string value)
        {
            Store[key] = value ?? "";
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Store[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
    }
}
