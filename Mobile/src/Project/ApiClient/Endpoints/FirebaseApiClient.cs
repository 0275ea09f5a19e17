using System.Threading.Tasks;
using Mobile;
using Project.Models.API;
using Project.Models.PostModels;
using RestSharp;

namespace Project.ApiClient.Endpoints
{
    /// <summary>
    /// Sends the device's push token to the backend.
    /// </summary>
    public class FirebaseApiClient
    {
        /// <summary>
        /// Posts the token as JSON; the answer is the response body, or null for a failed status.
        /// </summary>
        public async Task<object> SendToken(FirebasePostModal model)
        {
            var request = new RestRequest("api/Firebase/Token", Method.POST, DataFormat.Json);
            request.AddJsonBody(model);

            var result = await ApplicationSettings.Client().ExecuteAsync(request);
            if (result.IsSuccessful)
                return result.As<object>();
            return null;
        }
    }
}
