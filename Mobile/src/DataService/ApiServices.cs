using System.IO;
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;

namespace Mobile.DataService
{
    /// <summary>
    /// The account-details calls to the backend, for the signed-in user (the one kept in the local store).
    /// </summary>
    public static class ApiServices
    {
        static async Task<int> UserId() => (await UserData.Instance.GetAllUserData)[0].UserId;

        public static async Task<ReturnValue> UpdateUserDetailsAPI(UserInfoParameters parameters)
        {
            var request = new RestRequest($"api/User/{await UserId()}/UpdateUserDetails", Method.POST, DataFormat.Json);
            request.AddJsonBody(parameters);
            return Answer(await ApplicationSettings.Client().ExecuteAsync(request));
        }

        /// <summary>
        /// Uploads the picture through api/User's UpdateUserPicture.
        /// </summary>
        public static async Task<ReturnValue> UpdateUserDetailsAPI(ImageFile image)
        {
            var request = new RestRequest($"api/User/{await UserId()}/UpdateUserPicture", Method.POST) { AlwaysMultipartFormData = true };
            string name = image.ImageSource is FileStream file ? Path.GetFileName(file.Name) : "picture";
            request.AddFile("file", s => image.ImageSource.CopyTo(s), name, image.ImageSource.Length);
            return Answer(await ApplicationSettings.Client().ExecuteAsync(request));
        }

        /// <summary>
        /// The server's answer; a refused request gives Status 0 with the reason as Message.
        /// </summary>
        static ReturnValue Answer(IRestResponse result) =>
            result.IsSuccessful ? result.As<ReturnValue>() : new ReturnValue { Message = result.ErrorMessage ?? result.StatusDescription };

        public static async Task<ReturnValue<UserModel>> GetUserDetailsAPI() => await new API.User().CheckUserLogin(await UserId());
    }
}
