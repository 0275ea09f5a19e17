using System;
using System.Threading.Tasks;
using Project.Models.Utility;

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
        public static Task<ResponseModelStatus> RefreshLinkedAccountsAsync()
        {
            throw new NotImplementedException("Linked accounts");
        }
    }
}
