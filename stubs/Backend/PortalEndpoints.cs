// Part of the backend stand-in (the app's server): the Portal endpoints.
namespace Backend;

/// <summary>
/// The web portal's pages the app reads: its sign-in address, a place's check-in page and the search pages.
/// </summary>
public static class PortalEndpoints
{
    public static void Map(WebApplication app)
    {
        // The device is taken as signed in: the sign-in address goes straight on to returnUrl.
        app.MapGet("/web/login", (string returnUrl) => Results.Redirect(returnUrl));
        // The check-in page answers with the destination's guid as "result", empty for an unknown one.
        app.MapGet("/web/app/checkin/{guid}", (string guid, Store store) =>
            Results.Json(new { result = store.Destinations.Any(d => d.Guid == guid) ? guid : "" }));
        // A search page (Explore, Categories, PlaceSearch) lists what it holds that contains the text q.
        app.MapGet("/web/app/Main/{page}", (string page, string q, Store store) =>
            Results.Content("<html><body><ul>" + string.Concat(store.PortalListings.GetValueOrDefault(page, new List<string>())
                .Where(name => name.Contains(q ?? "", StringComparison.OrdinalIgnoreCase))
                .Select(name => $"<li>{System.Net.WebUtility.HtmlEncode(name)}</li>")) + "</ul></body></html>", "text/html"));
    }
}
