namespace Project.Models.Models
{
    /// <summary>
    /// Profile of the signed-in user.
    /// </summary>
    public class LoggedUserProfileInfo
    {
        public UpnModel UPN { get; set; }

        /// <summary>
        /// What the user referred to the account by: UPN, e-mail, number, scanner code or linked id.
        /// </summary>
        public string ReferenceID { get; set; }
    }

    /// <summary>
    /// Account of the signed-in user.
    /// </summary>
    public class LoggedUserAccountInfo
    {
        public string Password { get; set; }
    }
}
