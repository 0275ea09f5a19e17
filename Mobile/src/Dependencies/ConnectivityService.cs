using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Dependencies.ConnectivityService))]
namespace Mobile.Dependencies
{
    /// <summary>
    /// IConnectivity over Xamarin.Essentials' Connectivity.
    /// </summary>
    public class ConnectivityService : IConnectivity
    {
        static bool listening;

        public bool HasInternetConnection => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// Listens once for the app's lifetime: when the connection comes back, the stored local
        /// user is signed back in, as at start.
        /// </summary>
        public void GetConnectionListener()
        {
            if (listening)
                return;

            listening = true;
            Connectivity.ConnectivityChanged += (sender, e) =>
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                    App.CheckLocalUser();
            };
        }
    }
}
