/*
 * Fixed English texts: page titles for creating, viewing and editing a user, and labels for the
 * send-code and verify-code buttons.
 */
namespace Mobile.Languages
{
    /// <summary>
    /// Texts of the account pages.
    /// </summary>
    public static class Strings
    {
        public static string Page_NewUser_Title => "New User";
        public static string Page_UserDetails_Title => "User Details";
        public static string Page_EditUser_Title => "Edit User";
        public static string Button_SendCode => "Send Code";
        public static string Button_VerifyCode => "Verify Code";
    }
}
