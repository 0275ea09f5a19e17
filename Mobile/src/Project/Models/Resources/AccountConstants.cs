namespace Project.Models.Resources
{
    public static class AccountConstants
    {
        /// <summary>Action names sent with a user-account request.</summary>
        public const string ADD_NEW_ACCOUNT = "ADD_NEW_ACCOUNT";
        public const string CHANGE_PASSWORD = "CHANGE_PASSWORD";
        public const string UPDATE_PASSWORD = "UPDATE_PASSWORD";

        /// <summary>Pattern of a linked account's id, which stands for its e-mail or mobile.</summary>
        public const string REGEX_LINKED_STRING = "^LINKED:";
    }
}
