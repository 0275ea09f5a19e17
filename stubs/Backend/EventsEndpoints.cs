// Part of the backend stand-in (the app's server): the Events endpoints.
namespace Backend;

/// <summary>
/// The push token endpoint: keeps each token the app posts.
/// </summary>
public static class EventsEndpoints
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/Firebase/Token", (PushToken token, Store store) =>
        {
            store.PushTokens.Enqueue(token);
            return Results.Json(new { Status = 1, Message = "OK" });
        });
    }
}
