// Stand-in for Xamarin.Essentials.Connectivity (the phone's network state): MOBILE_NETWORK "offline"
// means no network, anything else (default "online") means internet over Wi-Fi.
using System;
using System.Collections.Generic;
using Stubs;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public enum ConnectionProfile
    {
        WiFi,
        Cellular
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        static bool Offline => StandInSettings.Get("MOBILE_NETWORK", "online").Trim().Equals("offline", StringComparison.OrdinalIgnoreCase);

        public static NetworkAccess NetworkAccess => Offline ? NetworkAccess.None : NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            Offline ? new ConnectionProfile[0] : new[] { ConnectionProfile.WiFi };

        /// <summary>
        /// Never raised in this stub, unlike Xamarin.Essentials, which raises it whenever network
        /// access or connection profiles change.
        /// </summary>
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
