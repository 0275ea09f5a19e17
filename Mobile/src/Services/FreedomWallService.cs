using System.Collections.Generic;
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Models;
using RestSharp;

namespace Mobile.Services
{
    /// <summary>
    /// The Freedom Wall server's record of a user's logins.
    /// </summary>
    public static class FreedomWallService
    {
        /// <summary>
        /// The logins (email, facebook, google...) the server holds for the user; none when the call fails.
        /// </summary>
        public static async Task<IEnumerable<LoginRecord>> GetMyLogins(int userId)
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/FreedomWall/{userId}/GetMyLogins"));
            return (result.IsSuccessful ? result.As<ReturnValue<List<LoginRecord>>>().Value : null) ?? new List<LoginRecord>();
        }
    }
}
