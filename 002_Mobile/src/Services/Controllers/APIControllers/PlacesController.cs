using System;
using System.Threading.Tasks;

namespace Mobile.Services.Controllers.APIControllers
{
    /// <summary>
    /// Place requests to the backend.
    /// </summary>
    public class PlacesController
    {
        /// <summary>
        /// Checks the signed-in user in at the place with this guid.
        /// </summary>
        public Task CheckInRoute(string guid)
        {
            throw new NotImplementedException("Web portal: the hybrid web view bridge, its routing, and the web pages");
        }
    }
}
