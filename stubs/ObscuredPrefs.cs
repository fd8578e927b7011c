// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: values kept plainly by key in memory (no
// encryption), the given default (or zero) when a key is absent.
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values last only as long as the process, whereas the toolkit's prefs persist between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key) => values.Remove(key);

        public static void DeleteAll() => values.Clear();

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static void SetInt(string key, int value) => values[key] = value;

        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);

        public static void SetFloat(string key, float value) => values[key] = value;

        public static bool GetBool(string key, bool defaultValue = false) => Get(key, defaultValue);

        public static void SetBool(string key, bool value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetString(string key, string value) => values[key] = value;

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) ? (T)value : defaultValue;
    }
}
