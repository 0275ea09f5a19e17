// Stand-in for Xamarin.Essentials.Preferences (the phone's app settings): values kept in
// preferences.json in MOBILE_DATA_DIR.
namespace Xamarin.Essentials
{
    /// <summary>
    /// Stores both value types as strings in one JSON file, not in the platform's native settings
    /// store.
    /// </summary>
    public static class Preferences
    {
        const string FileName = "preferences.json";

        public static string Get(string key, string defaultValue)
        {
            return KeyValueFile.Read(FileName, key) ?? defaultValue;
        }

        public static void Set(string key, string value)
        {
            KeyValueFile.Write(FileName, key, value);
        }

        public static bool Get(string key, bool defaultValue)
        {
            string value = KeyValueFile.Read(FileName, key);
            return value == null ? defaultValue : bool.Parse(value);
        }

        public static void Set(string key, bool value)
        {
            KeyValueFile.Write(FileName, key, value ? "true" : "false");
        }
    }
}
