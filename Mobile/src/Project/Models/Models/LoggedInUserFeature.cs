namespace Project.Models.Models
{
    /// <summary>
    /// The signed-in user's profile and account.
    /// </summary>
    public static class LoggedInUserFeature
    {
        public static LoggedUserProfileInfo LoggedUserProfile { get; set; }
        public static LoggedUserAccountInfo LoggedUserAccount { get; set; }
    }
}
