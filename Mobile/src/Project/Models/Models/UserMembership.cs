using System.Threading.Tasks;
using Project.Models.API;
using RestSharp;

namespace Project.Models.Models
{
    /// <summary>
    /// The session user's memberships.
    /// </summary>
    public class UserMembership
    {
        /// <summary>
        /// Makes the signed-in user a member of the place on the backend; IsSuccess when it accepted.
        /// </summary>
        public async Task<ProcessResult> AddMembership(int placeId)
        {
            var request = new RestRequest($"api/User/{Mobile.SessionGlobal.userId}/AddMembership/{placeId}", Method.POST);
            var result = await Mobile.ApplicationSettings.Client().ExecuteAsync(request);
            var value = result.IsSuccessful ? result.As<ReturnValue>() : null;
            return new ProcessResult { IsSuccess = value?.Status > 0, Message = value?.Message ?? result.ErrorMessage };
        }
    }

    /// <summary>
    /// The session user's person details.
    /// </summary>
    public class UserPerson
    {
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A club the user is a member of.
    /// </summary>
    public class ClubMembership
    {
        public string MembershipNumber { get; set; }
    }
}
