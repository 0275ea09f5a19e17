// Stand-in for the phone's key-value stores behind Xamarin.Essentials Preferences and SecureStorage:
// one JSON file per store in MOBILE_DATA_DIR (folder read at each call).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Stubs;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Keeps each store as one JSON dictionary file; every Read and Write reloads it under a shared
    /// lock, and a missing file reads as empty.
    /// </summary>
    static class KeyValueFile
    {
        static readonly object gate = new object();

        static string PathOf(string fileName)
        {
            return Path.Combine(StandInSettings.DataDirectory(), fileName);
        }

        public static string Read(string fileName, string key)
        {
            lock (gate)
            {
                Load(fileName).TryGetValue(key, out string value);
                return value;
            }
        }

        public static void Write(string fileName, string key, string value)
        {
            lock (gate)
            {
                Dictionary<string, string> values = Load(fileName);
                values[key] = value;
                Directory.CreateDirectory(StandInSettings.DataDirectory());
                File.WriteAllText(PathOf(fileName), JsonSerializer.Serialize(values));
            }
        }

        static Dictionary<string, string> Load(string fileName)
        {
            string path = PathOf(fileName);
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }
    }
}
