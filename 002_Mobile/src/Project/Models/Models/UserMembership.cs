using System;
using System.Threading.Tasks;

namespace Project.Models.Models
{
    /// <summary>
    /// The session user's memberships.
    /// </summary>
    public class UserMembership
    {
        public Task<ProcessResult> AddMembership(int placeId)
        {
            throw new NotImplementedException("Check-in to a place, place and explore models, and the remaining screens");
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
