// Stand-in for Xamarin.Essentials.Geolocation (the phone's GPS): the position comes from
// MOBILE_POSITION, "lat,lng" (default "14.5995,120.9842"), or "denied" for a refused permission.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Imitates Xamarin.Essentials geolocation with fixed positions: the three-argument
    /// GetLocationAsync ignores the request's accuracy and timeout and the cancellation token,
    /// which the library uses when it asks the device for a fix.
    /// </summary>
    public enum GeolocationAccuracy
    {
        Default,
        Medium
    }

    public class GeolocationRequest
    {
        public GeolocationRequest()
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync()
        {
            return GetLocationAsync(new GeolocationRequest());
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            return GetLocationAsync(request, CancellationToken.None);
        }

        public static async Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            string value = StandInSettings.Get("MOBILE_POSITION", "14.5995,120.9842").Trim();
            if (value.Equals("denied", StringComparison.OrdinalIgnoreCase))
                throw new PermissionException("Location permission was denied.");

            string[] parts = value.Split(',');
            return new Location(
                double.Parse(parts[0], CultureInfo.InvariantCulture),
                double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}
