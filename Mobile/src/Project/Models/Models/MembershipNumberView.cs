using System.Collections.Generic;
using Xamarin.Forms;

namespace Project.Models.Models
{
    /// <summary>
    /// Shows the user's membership number and the clubs to choose from.
    /// </summary>
    public class MembershipNumberView : View
    {
        public object Text { get; set; }
        public IList<ClubMembership> Clubs { get; set; } = new List<ClubMembership>();
        public int ClubIndex { get; set; }
    }
}
