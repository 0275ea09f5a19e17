using System;
using System.Threading.Tasks;
using Project.Models.Models;

namespace Mobile.DataService
{
    /// <summary>
    /// The account-details calls to the backend.
    /// </summary>
    public static class ApiServices
    {
        public static Task<ReturnValue> UpdateUserDetailsAPI(UserInfoParameters parameters)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }

        public static Task<ReturnValue> UpdateUserDetailsAPI(ImageFile image)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }

        public static Task<ReturnValue<UserModel>> GetUserDetailsAPI()
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }
    }
}
