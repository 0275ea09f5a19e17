using System.Threading.Tasks;
using Mobile.Views.ViewPages;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;
using Rg.Plugins.Popup.Services;

namespace Mobile.Services.Controllers.APIControllers
{
    /// <summary>
    /// Place requests to the backend.
    /// </summary>
    public class PlacesController
    {
        /// <summary>
        /// Checks the signed-in user in at the place with this guid: records the visit, then asks the
        /// user to confirm the check-in of the place the backend gives for the guid (none, nothing opens).
        /// </summary>
        public async Task CheckInRoute(string guid)
        {
            await new Mobile.API.UserPlaceVisit().AddUserPlaceVisit(guid);
            var response = await ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/Places/{guid}/GetPlace"));
            var place = response.IsSuccessful ? response.As<ReturnValue<PlaceDto>>()?.Value : null;
            if (place != null)
                await PopupNavigation.Instance.PushAsync(new ConfirmCheckin(place));
        }
    }
}
