namespace Project.Models.Models.UserModels
{
    /// <summary>
    /// A user's registration details, sent to log in.
    /// </summary>
    public class UserRegistrationDto
    {
        /// <summary>The e-mail or mobile number the user signs in with.</summary>
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// A new user's details, sent to add the user.
    /// </summary>
    public class UserDetailDto
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The user to validate, by login user code.
    /// </summary>
    public class UserValidateModel
    {
        public string _HLoginUserCode { get; set; }
    }
}
