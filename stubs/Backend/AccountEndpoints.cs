// Part of the backend stand-in (the app's server): the Account endpoints.
using ZXing;
using ZXing.Common;

namespace Backend;

/// <summary>
/// The account pages' endpoints: saving a user's details, the country and city look-ups, a linked
/// account by its id, a membership's QR image, and the video hosts' quality lists.
/// </summary>
public static class AccountEndpoints
{
    static readonly string[] Countries = { "Japan", "Philippines", "Singapore", "South Korea", "United States" };
    static readonly string[] Cities = { "Baguio", "Cebu City", "Davao City", "Makati", "Manila", "Quezon City" };

    public record UserInfo(string FullName, string GenderEnum, string Age, string Mobile, string Address, string TownCity, string Country);

    public static void Map(WebApplication app)
    {
        app.MapPost("/api/User/{id:int}/UpdateUserDetails", (int id, UserInfo body, Store store) =>
        {
            if (!store.Users.TryGetValue(id, out var user))
                return Results.Json(UserEndpoints.Done(0, "User not found"));
            var names = (body.FullName ?? string.Empty).Split(' ', 2);
            user.FirstName = names[0];
            user.LastName = names.Length > 1 ? names[1] : null;
            user.Gender = body.GenderEnum;
            user.Age = int.TryParse(body.Age, out var age) ? age : null;
            user.MobileNumber = body.Mobile;
            user.Address = body.Address;
            user.TownCity = body.TownCity;
            user.Country = body.Country;
            return Results.Json(UserEndpoints.Done(1, "User details updated"));
        });

        app.MapGet("/api/Public/Countries", (string input) => Suggest(Countries, input));
        app.MapGet("/api/Public/Cities", (string input) => Suggest(Cities, input));

        app.MapGet("/api/User/{guid}/GetLinkedAccount", (string guid, Store store) =>
            store.Users.Values.SelectMany(u => { lock (u.LinkedAccounts) return u.LinkedAccounts.ToList(); }).FirstOrDefault(a => a.account_id == guid) is { } account
                ? Results.Json(UserEndpoints.Ok(account))
                : Results.Json(UserEndpoints.Failed<object>("Linked account not found")));

        // The number as a QR image, a 32-bit BMP with its rows top down.
        app.MapGet("/api/Membership/{number}/QRCode", (string number) =>
        {
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300, Margin = 1 } }.Write(number);
            var header = new[] { 54 + pixels.Pixels.Length, 0, 54, 40, pixels.Width, -pixels.Height, 32 << 16 | 1, 0, pixels.Pixels.Length, 0, 0, 0, 0 };
            return Results.Bytes("BM"u8.ToArray().Concat(header.SelectMany(BitConverter.GetBytes)).Concat(pixels.Pixels).ToArray(), "image/bmp");
        });

        // The video hosts, which are not reachable here: each video they hold comes in its qualities.
        app.MapGet("/vimeo/video/{id}/config", (string id, HttpRequest request, Store store) => Qualities(request, store, "vimeo", id));
        app.MapGet("/youtube/get_video_info", (string video_id, HttpRequest request, Store store) => Qualities(request, store, "youtube", video_id));
        app.MapGet("/videos/{host}/{id}/{quality}.mp4", (string host, string id, string quality, Store store) =>
            store.Videos.TryGetValue($"{host}/{id}", out var qualities) && qualities.Contains(quality) ? Results.Ok() : Results.NotFound());
    }

    static IResult Suggest(string[] names, string input) =>
        Results.Json(names.Where(n => n.StartsWith(input ?? string.Empty, StringComparison.OrdinalIgnoreCase)).ToList());

    static IResult Qualities(HttpRequest request, Store store, string host, string id) =>
        store.Videos.TryGetValue($"{host}/{id}", out var qualities)
            ? Results.Json(qualities.Select(q => new { quality = q, url = $"{request.Scheme}://{request.Host}/videos/{host}/{id}/{q}.mp4" }))
            : Results.NotFound();
}
