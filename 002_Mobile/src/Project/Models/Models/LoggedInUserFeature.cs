using System;

namespace Project.Models.Models
{
    /// <summary>
    /// The signed-in user's profile and account.
    /// </summary>
    public static class LoggedInUserFeature
    {
        public static LoggedUserProfileInfo LoggedUserProfile { get; set; }
        public static LoggedUserAccountInfo LoggedUserAccount { get; set; }

        /// <summary>
        /// The id the signed-in user is referred to by (UPN, e-mail, number, scanner code or linked id).
        /// </summary>
        public static string GetReferenceID()
        {
            return LoggedUserProfile?.ReferenceID ?? String.Empty;
        }
    }
}
