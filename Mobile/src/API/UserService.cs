using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;

namespace Mobile.API
{
    public static class UserService
    {
        /// <summary>
        /// Logs the device out on the backend; true when the server did.
        /// </summary>
        public static async Task<bool> Logout(string deviceUUID)
        {
            var request = new RestRequest("api/User/Logout", Method.POST);
            request.AddQueryParameter("deviceUUID", deviceUUID ?? "");
            var result = await ApplicationSettings.Client().ExecuteAsync(request);
            return result.IsSuccessful && result.As<ReturnValue>().Status > 0;
        }
    }
}
