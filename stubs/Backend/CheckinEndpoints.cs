// Part of the backend stand-in (the app's server): the Checkin endpoints.
namespace Backend;

/// <summary>
/// The place a check-in is for, and memberships of places, made when a user checks in.
/// </summary>
public static class CheckinEndpoints
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/api/Places/{guid}/GetPlace", (string guid, Store store) =>
            store.Destinations.FirstOrDefault(d => d.Guid == guid) is { } d
                ? Results.Json(UserEndpoints.Ok(new { d.Id, d.Name, Address = new { d.Street, d.City, d.State, d.Zip } }))
                : Results.Json(UserEndpoints.Failed<object>("Place not found")));

        app.MapPost("/api/User/{userId:int}/AddMembership/{placeId:int}", (int userId, int placeId, Store store) =>
        {
            if (!store.Users.TryGetValue(userId, out var user))
                return Results.Json(UserEndpoints.Done(0, "User not found"));
            lock (user.Memberships)
            {
                if (user.Memberships.Contains(placeId))
                    return Results.Json(UserEndpoints.Done(0, "Already a member of this place"));
                user.Memberships.Add(placeId);
            }
            return Results.Json(UserEndpoints.Done(1, "Membership added"));
        });
    }
}
