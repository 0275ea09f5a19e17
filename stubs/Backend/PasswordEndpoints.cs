// Part of the backend stand-in (the app's server): the Password endpoints.
namespace Backend;

/// <summary>
/// Change or update of a password, and forgot password, over Store.Users. A user's code (UPN user
/// code, _HUserCode) is its user id. Answers are the app's ReturnValue&lt;string&gt;:
/// {StatusCode, ResultDescription (a title), Value (the message)}.
/// </summary>
public static class PasswordEndpoints
{
    public record UpdatePasswordRequest(string _HUserCode, string Action, string Password, string NewPassword);

    public record ForgotPasswordRequest(string ReferenceID, string _HUserCode, bool IsUseEmail);

    public static void Map(WebApplication app)
    {
        // CHANGE_PASSWORD needs the user's old password; UPDATE_PASSWORD needs a pending forgot-password reset.
        app.MapPost("/api/Account/UpdatePassword", (UpdatePasswordRequest r, Store store) =>
        {
            var user = store.Users.Values.FirstOrDefault(u => u.UserId.ToString() == r._HUserCode);
            if (user == null)
                return UserEndpoints.Answer(404, "Account Not Found", "No account matches this user");
            if (string.IsNullOrEmpty(r.NewPassword))
                return UserEndpoints.Answer(400, "Can't Update Password", "New Password needs to be entered");
            if (r.Action == "CHANGE_PASSWORD" ? user.Password != r.Password : !(r.Action == "UPDATE_PASSWORD" && store.PasswordResets.TryRemove(user.UserId, out _)))
                return UserEndpoints.Answer(401, "Wrong Password", "The old password does not match your account");
            user.Password = r.NewPassword;
            return UserEndpoints.Answer(200, "Password Updated", "Your password has been changed");
        });
        // The reference is the user's e-mail, mobile number, user code (UPN) or guid (scanner code).
        app.MapPost("/api/Account/ForgotPassword", (ForgotPasswordRequest r, Store store) =>
        {
            var user = store.Users.Values.FirstOrDefault(u => string.Equals(u.Email, r.ReferenceID, StringComparison.OrdinalIgnoreCase)
                || u.MobileNumber == r.ReferenceID || u.UserId.ToString() == r.ReferenceID || u.Guid == r.ReferenceID);
            if (user == null || !string.IsNullOrEmpty(r._HUserCode) && r._HUserCode != user.UserId.ToString())
                return UserEndpoints.Answer(404, "Account Not Found", "No account matches " + r.ReferenceID);
            store.PasswordResets[user.UserId] = Random.Shared.Next(100000, 1000000).ToString();
            return UserEndpoints.Answer(200, "Verification Sent", "A verification code was sent to your " + (r.IsUseEmail ? "email" : "mobile"));
        });
    }
}
