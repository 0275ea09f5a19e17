using Xamarin.Essentials;

namespace Mobile
{
    /// <summary>
    /// Key/value settings kept in the device preferences.
    /// </summary>
    public static class AppSettings
    {
        public static string GetValueOrDefault(string key, string defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        public static void AddOrUpdateValue(string key, string value)
        {
            Preferences.Set(key, value);
        }
    }
}
