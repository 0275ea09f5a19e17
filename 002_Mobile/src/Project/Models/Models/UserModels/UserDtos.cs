namespace Project.Models.Models.UserModels
{
    /// <summary>
    /// A user's registration details, sent to log in.
    /// </summary>
    public class UserRegistrationDto
    {
    }

    /// <summary>
    /// A new user's details, sent to add the user.
    /// </summary>
    public class UserDetailDto
    {
    }

    /// <summary>
    /// The user to validate, by login user code.
    /// </summary>
    public class UserValidateModel
    {
        public string _HLoginUserCode { get; set; }
    }
}
