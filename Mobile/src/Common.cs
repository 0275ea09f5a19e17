using System.Threading.Tasks;
using Mobile.Models;
using Newtonsoft.Json;
using Plugin.FacebookClient;

namespace Mobile
{
    /// <summary>
    /// Helpers of the social sign-in.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The Facebook profile fields the sign-in reads (FacebookProfileModel).
        /// </summary>
        public static string[] GraphProfileRequest => new[] { "id", "name", "email", "photos" };

        /// <summary>
        /// The permissions the profile request needs.
        /// </summary>
        public static string[] ProfileRequestData => new[] { "public_profile", "email" };

        /// <summary>
        /// Parses the profile JSON that Facebook answered with; null when there is none.
        /// </summary>
        public static Task<FacebookProfileModel> HandleResponse(FBEventArgs<string> e)
        {
            if (string.IsNullOrEmpty(e?.Data))
                return Task.FromResult<FacebookProfileModel>(null);

            return Task.FromResult(JsonConvert.DeserializeObject<FacebookProfileModel>(e.Data));
        }

        /// <summary>
        /// The text shown for a server's result description.
        /// </summary>
        public static string GetMessage(string resultDescription)
        {
            return resultDescription;
        }

        /// <summary>
        /// Describes this device to the social sign-in.
        /// </summary>
        public static Project.Models.Models.DeviceModels.DeviceInfo GetDeviceInfo()
        {
            return new Project.Models.Models.DeviceModels.DeviceInfo();
        }
    }
}
