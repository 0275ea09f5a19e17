using System.Threading.Tasks;
using Project.Models.Utility;
using RestSharp;
using static Mobile.Enums.Enums;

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
        public static async Task<ResponseModelStatus> GetQRCodeAsync(string membershipNumber)
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/Membership/{membershipNumber}/QRCode"));
            return new ResponseModelStatus { Status = result.IsSuccessful ? RequestStatus.OK : RequestStatus.Failed, Message = result.RawBytes };
        }
    }
}
