using Xamarin.Essentials;

namespace Project.Models.Models
{
    public static class ConnectionModel
    {
        /// <summary>
        /// True when the device has internet access.
        /// </summary>
        public static bool CheckConnection()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
