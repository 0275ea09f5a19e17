// Part of the backend stand-in (the app's server): the Settings endpoints.
namespace Backend;

/// <summary>
/// What the settings screen calls: a user's logins, logout, the required documents and the travel advisories.
/// </summary>
public static class SettingsEndpoints
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/api/FreedomWall/{userId:int}/GetMyLogins", (int userId, Store store) =>
            store.Users.TryGetValue(userId, out var user)
                ? Results.Json(UserEndpoints.Ok(user.LoginTypes.Select(type => new { LoginType = type })))
                : Results.Json(new { StatusCode = 404, ResultDescription = "User not found" }));
        app.MapPost("/api/User/Logout", (string deviceUUID, Store store) =>
        {
            store.LoggedOutDevices.Enqueue(deviceUUID);
            return Results.Json(new { Status = 1, Message = "Logged out" });
        });
        app.MapGet("/api/Documents/GetRequiredDocuments", (Store store) => Results.Json(UserEndpoints.Ok(store.RequiredDocuments)));
        app.MapGet("/api/TravelAdvisory/GetTravelAdvisories", (Store store) => Results.Json(UserEndpoints.Ok(store.TravelAdvisories)));
    }
}
