// Stands in for UnityEngine.PlayerPrefs: saved key/value pairs, kept in a JSON file at FilePath.
// The file is read on first use (and again after FilePath is set) and written by Save().
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The file's layout: one map per value type, as a key holds one type at a time.
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        static string _filePath = "playerprefs.json";
        static Store _store;

        // Setting it drops what is in memory; the new file is read on next use.
        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                _store = null;
            }
        }

        static Store Data
        {
            get
            {
                if (_store == null)
                {
                    _store = File.Exists(_filePath)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_filePath), _options) ?? new Store()
                        : new Store();
                }
                return _store;
            }
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value;
        }

        // A missing key, or one of another type, gives defaultValue.
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return Data.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(_filePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(_filePath, JsonSerializer.Serialize(Data, _options));
        }
    }
}
