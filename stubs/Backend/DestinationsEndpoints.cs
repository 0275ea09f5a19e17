// Part of the backend stand-in (the app's server): the Destinations endpoints.
namespace Backend;

/// <summary>
/// The destinations-near-me web page the app's DestinationListPage shows.
/// </summary>
public static class DestinationsEndpoints
{
    public static void Map(WebApplication app)
    {
        // The destinations whose name holds the search key, nearest to the position first, each a link to its check-in page.
        app.MapGet("/api/v4.0/destination/nearby", (double lat, double lng, string key, Store store) =>
        {
            var items = store.Destinations.Where(d => d.Name.Contains(key ?? "", StringComparison.OrdinalIgnoreCase)).OrderBy(d => Km(lat, lng, d.Lat, d.Lng))
                .Select(d => $"<li><a href=\"/web/app/checkin/{d.Guid}\">{System.Net.WebUtility.HtmlEncode(d.Name)}</a> ({Km(lat, lng, d.Lat, d.Lng):0.0} km)</li>");
            return Results.Content($"<html><body><h1>Destinations near {lat}, {lng}</h1><p>{System.Net.WebUtility.HtmlEncode(key)}</p><ul>{string.Concat(items)}</ul></body></html>", "text/html");
        });
    }

    /// <summary>The great-circle distance in kilometres between two positions.</summary>
    static double Km(double lat1, double lng1, double lat2, double lng2)
    {
        double r = Math.PI / 180, a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lng2 - lng1) * r / 2), 2);
        return 12742 * Math.Asin(Math.Sqrt(a));
    }
}
