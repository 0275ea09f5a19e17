using Xamarin.Essentials;

namespace Mobile.Helpers
{
    public static class NetworkHelpers
    {
        /// <summary>
        /// True when the device reaches the internet.
        /// </summary>
        public static bool CheckConnectivity()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
