using System.Threading.Tasks;

namespace Mobile.Services.Controllers.APIControllers
{
    /// <summary>
    /// Place requests to the backend.
    /// </summary>
    public class PlacesController
    {
        /// <summary>
        /// Checks the signed-in user in at the place with this guid, as a visit of that place.
        /// </summary>
        public Task CheckInRoute(string guid)
        {
            return new Mobile.API.UserPlaceVisit().AddUserPlaceVisit(guid);
        }
    }
}
