// Stand-in for Xamarin.Essentials.SecureStorage (the phone's keychain/keystore): values kept in
// secure-storage.json in MOBILE_DATA_DIR.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string FileName = "secure-storage.json";

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(KeyValueFile.Read(FileName, key));
        }

        public static Task SetAsync(string key, string value)
        {
            KeyValueFile.Write(FileName, key, value);
            return Task.CompletedTask;
        }
    }
}
