// Stand-in for Unity's UnityEngine (PlayerPrefs: a key/value store kept in one JSON file), written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The game keeps strings only.
        private static Dictionary<string, string> store;

        private static Dictionary<string, string> Store
        {
            get
            {
                if (store == null)
                {
                    string path = Host.PrefsPath;
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return store;
            }
        }

        internal static void Reset()
        {
            store = null;
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(Host.PrefsPath));
            Directory.CreateDirectory(dir);
            // Writes one JSON file; Unity keeps prefs in each platform's own store.
            File.WriteAllText(Host.PrefsPath, JsonConvert.SerializeObject(Store, Formatting.Indented));
        }

        public static bool HasKey(string key)
        {
            return Store.ContainsKey(key);
        }

        public static void SetString(string key, string value)
        {
            Store[key] = value ?? "";
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Store.TryGetValue(key, out v) ? v : defaultValue;
        }
    }
}
