namespace Project.Models.Models
{
    /// <summary>
    /// Result of a password or social sign-in request.
    /// </summary>
    public class LoginResult
    {
        public int StatusCode { get; set; }
        public string ResultDescription { get; set; }
        public LoginData Data { get; set; }
    }

    /// <summary>
    /// Data of a sign-in result: the user to keep in the local store.
    /// </summary>
    public class LoginData
    {
        public LocalUserDataModel LocalUserDataModel { get; set; }
    }

    /// <summary>
    /// One of a user's logins on the server.
    /// </summary>
    public class LoginRecord
    {
        public string LoginType { get; set; }
    }

    /// <summary>
    /// A user row of the local store.
    /// </summary>
    public class LocalUser
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// The signed-in user of the app (App.User, which is Settings.CurrentUser).
    /// </summary>
    public class AppUser
    {
        public string MobileNumber { get; set; }
        public string LoginType { get; set; }
    }
}
