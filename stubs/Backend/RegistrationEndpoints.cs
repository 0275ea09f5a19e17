// Part of the backend stand-in (the app's server): the Registration endpoints.
namespace Backend;

/// <summary>
/// Registration of a new user by e-mail or mobile number and password, into Store.Users.
/// The answer is the app's ReturnValue: {Status, Message}, Status above zero (the new user's id) on success.
/// </summary>
public static class RegistrationEndpoints
{
    public record RegisterRequest(string Username, string Password, string FullName, int Age);

    public static void Map(WebApplication app)
    {
        app.MapPost("/api/Account/Register", (RegisterRequest r, Store store) =>
        {
            if (string.IsNullOrWhiteSpace(r.Username) || string.IsNullOrEmpty(r.Password))
                return Results.Json(new { Status = 0, Message = "Username and password are required" });
            var isEmail = r.Username.Contains('@');
            if (store.Users.Values.Any(u => isEmail ? string.Equals(u.Email, r.Username, StringComparison.OrdinalIgnoreCase) : u.MobileNumber == r.Username))
                return Results.Json(new { Status = 0, Message = isEmail ? "This email is already registered" : "This phone number is already registered" });
            var names = (r.FullName ?? "").Trim().Split(' ', 2);
            var user = store.AddUser(new StoredUser
            {
                Email = isEmail ? r.Username : null,
                MobileNumber = isEmail ? null : r.Username,
                Password = r.Password,
                FirstName = names[0],
                LastName = names.Length > 1 ? names[1] : null,
                Age = r.Age,
            });
            return Results.Json(new { Status = user.UserId, Message = "Registered" });
        });
    }
}
