using System;
using System.Threading.Tasks;
using Project.Models.Utility;

namespace Mobile.Services
{
    /// <summary>
    /// The user's account on the backend.
    /// </summary>
    public static class UserAccountService
    {
        /// <summary>
        /// Downloads the QR image of a membership number; its bytes are the response's Message.
        /// </summary>
        public static Task<ResponseModelStatus> GetQRCodeAsync(string membershipNumber)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }
    }
}
