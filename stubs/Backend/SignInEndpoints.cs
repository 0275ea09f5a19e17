// Part of the backend stand-in (the app's server): the SignIn endpoints.
namespace Backend;

/// <summary>
/// Sign-in by password (e-mail or phone number) and by a social account's e-mail, over Store.Users.
/// The answer is the app's LoginResult: {StatusCode, ResultDescription, Data: {LocalUserDataModel}}.
/// </summary>
public static class SignInEndpoints
{
    public record LoginRequest(string Username, string Password, bool IsEmail, string Method);

    public record SocialLoginRequest(string Email, string Type);

    public static void Map(WebApplication app)
    {
        // An unknown user is 404; a known user with a wrong password is 200 without a user.
        app.MapPost("/api/SignIn/Login", (LoginRequest r, Store store) =>
        {
            var user = store.Users.Values.FirstOrDefault(u => r.IsEmail ? SameEmail(u.Email, r.Username) : u.MobileNumber == r.Username);
            return Results.Json(user == null
                ? NotFound(r.IsEmail ? "No account uses this email" : "No account uses this phone number")
                : SignedIn(user.Password == r.Password ? user : null, r.Method));
        });
        app.MapPost("/api/SignIn/SocialLogin", (SocialLoginRequest r, Store store) =>
        {
            var user = store.Users.Values.FirstOrDefault(u => SameEmail(u.Email, r.Email));
            return Results.Json(user == null ? NotFound("No account uses this email") : SignedIn(user, r.Type));
        });
    }

    static bool SameEmail(string a, string b) => !string.IsNullOrEmpty(b) && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    static object NotFound(string description) => new { StatusCode = 404, ResultDescription = description };

    /// <summary>
    /// The local row's Id is the user id (the app asks GetMyLogins by it); its LoginType, also kept in the
    /// user's logins, is the one logout knows: "email" for a password, else the provider in lower case.
    /// </summary>
    static object SignedIn(StoredUser user, string method)
    {
        var loginType = method == "EmailPassword" ? "email" : method.ToLowerInvariant();
        if (user != null && !user.LoginTypes.Contains(loginType))
            user.LoginTypes.Add(loginType);
        return new
        {
            StatusCode = 200,
            ResultDescription = user == null ? "Invalid credentials" : "OK",
            Data = new
            {
                LocalUserDataModel = user == null ? null : new { Id = user.UserId, UserLoginId = user.UserId, user.UserId, AccessToken = Guid.NewGuid().ToString("N"), user.MobileNumber, LoginType = loginType }
            }
        };
    }
}
