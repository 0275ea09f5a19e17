/*
 * Sends sign-in requests to the backend client from ApplicationSettings.Client and turns each
 * reply into a LoginResult. LoginAsync and SocialLoginAsync each build an anonymous body and pick
 * a resource path. Both then share PostAsync, which sends the body as a JSON POST. An unsuccessful
 * reply comes back as a LoginResult carrying the HTTP status and error text, so callers read one
 * result type either way.
 */
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Enums;
using Project.Models.Models;
using RestSharp;

namespace Mobile
{
    /// <summary>
    /// Sign-in calls to the backend.
    /// </summary>
    public static class UserNetWorkService
    {
        public static Task<LoginResult> LoginAsync(string username, string password, bool isEmail, string method)
        {
            return PostAsync("api/SignIn/Login", new { Username = username, Password = password, IsEmail = isEmail, Method = method });
        }

        public static Task<LoginResult> SocialLoginAsync(string email, UserLinkedAccountTypeEnums type, string linkId, string profilePicUrl, Project.Models.Models.DeviceModels.DeviceInfo deviceInfo)
        {
            // type is sent as its enum member name through ToString, not as its number.
            return PostAsync("api/SignIn/SocialLogin", new { Email = email, Type = type.ToString(), LinkId = linkId, ProfilePicUrl = profilePicUrl, DeviceInfo = deviceInfo });
        }

        /// <summary>
        /// The server's LoginResult; a failed request gives its HTTP status and error as the result.
        /// </summary>
        static async Task<LoginResult> PostAsync(string resource, object body)
        {
            // POST with DataFormat.Json makes AddJsonBody serialize the anonymous object as the
            // JSON request body.
            var request = new RestRequest(resource, Method.POST, DataFormat.Json);
            request.AddJsonBody(body);
            var response = await ApplicationSettings.Client().ExecuteAsync(request);
            // For example, a 401 reply with no transport error gives StatusCode 401 and the
            // server's status text as ResultDescription.
            return response.IsSuccessful ? response.As<LoginResult>() : new LoginResult { StatusCode = (int)response.StatusCode, ResultDescription = response.ErrorMessage ?? response.StatusDescription };
        }
    }
}
