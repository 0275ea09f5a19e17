using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Project.Models.Models
{
    /// <summary>
    /// Holds the device's current location.
    /// </summary>
    public class UserLocationViewModel
    {
        public LocationFix CurrentLocation { get; set; }

        /// <summary>
        /// Asks the device for its location; CurrentLocation is null when it gives none.
        /// </summary>
        public async Task GetLocationAsync()
        {
            var location = await Geolocation.GetLocationAsync();
            CurrentLocation = location == null
                ? null
                : new LocationFix { Position = new GeoPosition { Latitude = location.Latitude, Longitude = location.Longitude } };
        }
    }

    /// <summary>
    /// A location reading.
    /// </summary>
    public class LocationFix
    {
        public GeoPosition Position { get; set; }
    }

    public class GeoPosition
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
