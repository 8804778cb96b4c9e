// Stand-in for UnityEngine.PlayerPrefs: the values are kept in a JSON file under
// Application.persistentDataPath and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        // Each value is stored with its type letter, so a key read as another type gives the default.
        private static string Get(string key, char type)
        {
            string value;
            if (Values.TryGetValue(key, out value) && value[0] == type)
            {
                return value.Substring(1);
            }
            return null;
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = type + value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString());
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Unity keeps changes in memory and writes them on Save or when the application quits.
        /// Here Set, DeleteKey and DeleteAll already write the file, so an explicit Save only
        /// writes the same contents again.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
