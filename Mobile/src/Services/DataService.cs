using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Mobile.API;
using Project.Models.Enums;
using Project.Models.Models.UserModels;
using Project.Models.ResponseModels.LinkedAccount;
using Project.Models.Utility;
using static Mobile.Enums.Enums;

namespace Mobile.Services
{
    /// <summary>
    /// Account data kept for the account pages.
    /// </summary>
    public static class DataService
    {
        /// <summary>
        /// The stored membership name; a user details page opened while it is set is a new user's page.
        /// </summary>
        public static string MembershipStorageName { get; set; }

        /// <summary>
        /// Reads the signed-in user's linked accounts from the backend.
        /// </summary>
        public static async Task<ResponseModelStatus> RefreshLinkedAccountsAsync()
        {
            var result = await new UserLinkedAccounts().GetUserLinkedAccounts(SessionGlobal.userId);
            if (result?.StatusCode != (int)ApiStatusCodes.Ok)
                return new ResponseModelStatus { Status = RequestStatus.Failed, Message = result?.ResultDescription };
            var mapper = new MapperConfiguration(c => c.CreateMap<UserLinkedAccountDto, ResponseModelLinkedAccount>()).CreateMapper();
            return new ResponseModelStatus { Status = RequestStatus.OK, Message = mapper.Map<List<ResponseModelLinkedAccount>>(result.Value) };
        }
    }
}
