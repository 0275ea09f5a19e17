using System.Collections.Generic;

namespace Mobile.Helpers
{
    /// <summary>
    /// Values the app's pages hand to each other by key, kept in memory.
    /// </summary>
    public static class CacheDataHelper
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The value stored under the key, or null.
        /// </summary>
        public static object GetValue(string key)
        {
            return values.TryGetValue(key, out object value) ? value : null;
        }

        public static void SetValue(string key, object value)
        {
            values[key] = value;
        }
    }
}
