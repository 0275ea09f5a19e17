using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Project.Models.Models;

namespace Mobile.Services
{
    /// <summary>
    /// The Freedom Wall server's record of a user's logins.
    /// </summary>
    public static class FreedomWallService
    {
        /// <summary>
        /// The logins (email, facebook, google...) the server holds for the user.
        /// </summary>
        public static Task<IEnumerable<LoginRecord>> GetMyLogins(int userId)
        {
            throw new NotImplementedException("Settings screen and logout");
        }
    }
}
