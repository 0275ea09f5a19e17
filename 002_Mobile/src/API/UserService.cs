using System;
using System.Threading.Tasks;

namespace Mobile.API
{
    public static class UserService
    {
        /// <summary>
        /// Logs the device out on the backend.
        /// </summary>
        public static Task<bool> Logout(string deviceUUID)
        {
            throw new NotImplementedException("Settings screen and logout");
        }
    }
}
