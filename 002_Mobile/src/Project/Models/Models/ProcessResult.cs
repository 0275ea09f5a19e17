namespace Project.Models.Models
{
    /// <summary>
    /// Outcome of a backend process (password change, forgot password, linked accounts, membership).
    /// </summary>
    public class ProcessResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// The message, as shown where a result is put into text.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }
    }

    /// <summary>
    /// Outcome of a registration request.
    /// </summary>
    public class RegisterResult
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Outcome of validating the signed-in user before a linked account is added.
    /// </summary>
    public class UserValidateResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public ValidatedUser Result { get; set; }
    }

    /// <summary>
    /// The validated user's primary and secondary e-mail and mobile.
    /// </summary>
    public class ValidatedUser
    {
        public string Email { get; set; }
        public string EmailSecondary { get; set; }
        public string Mobile { get; set; }
        public string MobileSecondary { get; set; }
    }
}
