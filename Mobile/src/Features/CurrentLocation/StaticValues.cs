using Project.Models.Models;

namespace Mobile.Features.CurrentLocation
{
    public static class StaticValues
    {
        /// <summary>
        /// The app's location view model, shared by the pages that need the device's position.
        /// </summary>
        public static UserLocationViewModel _userLocationViewModelMain { get; } = new UserLocationViewModel();
    }
}
