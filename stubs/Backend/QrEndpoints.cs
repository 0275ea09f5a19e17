// Part of the backend stand-in (the app's server): the Qr endpoints.
namespace Backend;

/// <summary>
/// The destinations-near-me web page the app's DestinationListPage shows.
/// </summary>
public static class QrEndpoints
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/api/v4.0/destination/nearby", (double lat, double lng, string key) =>
            Results.Content($"<html><body><h1>Destinations near {lat}, {lng}</h1><p>{System.Net.WebUtility.HtmlEncode(key)}</p></body></html>", "text/html"));
    }
}
