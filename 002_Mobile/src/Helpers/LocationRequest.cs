using Xamarin.Essentials;

namespace Mobile.Helpers
{
    /// <summary>
    /// A request for the device's location.
    /// </summary>
    public class LocationRequest : GeolocationRequest
    {
    }
}
