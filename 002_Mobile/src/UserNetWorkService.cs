using System;
using System.Threading.Tasks;
using Project.Models.Enums;
using Project.Models.Models;

namespace Mobile
{
    /// <summary>
    /// Sign-in calls to the backend.
    /// </summary>
    public static class UserNetWorkService
    {
        public static Task<LoginResult> LoginAsync(string username, string password, bool isEmail, string method)
        {
            throw new NotImplementedException("Sign-in: password, Facebook, Google, Apple, and the login screens");
        }

        public static Task<LoginResult> SocialLoginAsync(string email, UserLinkedAccountTypeEnums type, string linkId, string profilePicUrl, Project.Models.Models.DeviceModels.DeviceInfo deviceInfo)
        {
            throw new NotImplementedException("Sign-in: password, Facebook, Google, Apple, and the login screens");
        }
    }
}
