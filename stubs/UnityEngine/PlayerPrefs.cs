// Stand-in for the Unity engine: player preferences, kept in memory, and JSON through System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Public fields only; empty text gives null and bad text throws ArgumentException.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read here too, unlike Unity's JsonUtility, which
        /// handles only fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default;
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}
