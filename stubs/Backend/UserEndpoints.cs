namespace Backend;

/// <summary>
/// The user endpoints under api/User.
/// </summary>
public static class UserEndpoints
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/api/User/{id:int}/CheckUserLogin", (int id, Store store) =>
            store.Users.TryGetValue(id, out var user)
                ? Results.Json(Ok(ToModel(user)))
                : Results.Json(Failed<object>("User not found")));
    }

    public static object ToModel(StoredUser user) => new
    {
        user.UserId,
        user.Guid,
        user.FirstName,
        user.LastName,
        user.Email,
        user.MobileNumber,
        user.PicturePath,
    };

    public static object Ok<T>(T value) => new { StatusCode = 200, ResultDescription = "OK", Value = value };

    public static object Failed<T>(string description) => new { StatusCode = 404, ResultDescription = description, Value = default(T) };
}
