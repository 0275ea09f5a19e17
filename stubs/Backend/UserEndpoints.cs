// Part of the backend stand-in (the app's server): the User endpoints.
using Microsoft.AspNetCore.StaticFiles;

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

        app.MapGet("/api/User/{guid}/GetUserByGuid", (string guid, Store store) =>
            store.Users.Values.FirstOrDefault(u => u.Guid == guid) is { } user
                ? Results.Json(Ok(ToModel(user)))
                : Results.Json(Failed<object>("User not found")));

        app.MapPost("/api/User/Login", (LoginBody body, Store store) =>
            store.Users.Values.FirstOrDefault(u => body.Username != null && (u.Email == body.Username || u.MobileNumber == body.Username) && u.Password == body.Password) is { } user
                ? Results.Json(Ok(new { user.UserId, user.Guid, user.Email }))
                : Results.Json(new { StatusCode = 401, ResultDescription = "Invalid username or password", Value = (object)null }));

        app.MapPost("/api/User/AddUser", (StoredUser body, Store store) =>
        {
            if (store.Users.Values.Any(u => !string.IsNullOrEmpty(body.Email) && u.Email == body.Email || !string.IsNullOrEmpty(body.MobileNumber) && u.MobileNumber == body.MobileNumber))
                return Results.Json(Done(0, "User already exists"));
            body.Guid = null;
            return Results.Json(Done(store.AddUser(body).UserId, "User added"));
        });

        app.MapPost("/api/User/{userId:int}/UpdateUserPicture", async (int userId, HttpRequest request, Store store) =>
        {
            var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["file"] : null;
            if (file == null || !store.Users.TryGetValue(userId, out var user))
                return Results.BadRequest();
            using var data = new MemoryStream();
            await file.CopyToAsync(data);
            user.Picture = data.ToArray();
            user.PicturePath = $"/uploads/{userId}/{Guid.NewGuid():N}{Path.GetExtension(file.FileName)}";
            return Results.Json(Done(1, user.PicturePath));
        });

        // A user's uploaded picture, at the path its upload answered with.
        app.MapGet("/uploads/{userId:int}/{name}", (int userId, string name, HttpRequest request, Store store) =>
            store.Users.TryGetValue(userId, out var user) && user.PicturePath == request.Path.Value
                ? Results.Bytes(user.Picture, new FileExtensionContentTypeProvider().TryGetContentType(name, out var type) ? type : "application/octet-stream")
                : Results.NotFound());

        app.MapPost("/api/User/AddLinkedAccount", (StoredLinkedAccount body, Store store) =>
        {
            if (!store.Users.TryGetValue(body.UserId, out var user))
                return Results.Json(Failed("User not found", new { IsSuccess = false, Message = "User not found" }));
            lock (user.LinkedAccounts)
            {
                user.LinkedAccounts.RemoveAll(a => a.AccountType == body.AccountType && a.account_id == body.account_id);
                user.LinkedAccounts.Add(body);
            }
            return Results.Json(Ok(new { IsSuccess = true, linkedAccount = body }));
        });

        app.MapPost("/api/User/UpdateLinkedAccount", (StoredLinkedAccount body, Store store) =>
        {
            if (!store.Users.TryGetValue(body.UserId, out var user))
                return Results.Json(Done(0, "User not found"));
            lock (user.LinkedAccounts)
            {
                var index = user.LinkedAccounts.FindIndex(a => a.AccountType == body.AccountType && a.account_id == body.account_id);
                if (index < 0)
                    return Results.Json(Done(0, "Linked account not found"));
                user.LinkedAccounts[index] = body;
            }
            return Results.Json(Done(1, "Linked account updated"));
        });

        app.MapGet("/api/User/{userId:int}/GetUserLinkedAccounts", (int userId, Store store) =>
        {
            if (!store.Users.TryGetValue(userId, out var user))
                return Results.Json(Failed<object>("User not found"));
            lock (user.LinkedAccounts)
                return Results.Json(Ok(user.LinkedAccounts.ToList()));
        });

        app.MapGet("/api/User/{linkId}/{type}/DeleteLinkedAccount", (string linkId, string type, Store store) =>
        {
            var removed = 0;
            foreach (var user in store.Users.Values)
                lock (user.LinkedAccounts)
                    removed += user.LinkedAccounts.RemoveAll(a => a.account_id == linkId && a.AccountType == type);
            return Results.Json(removed > 0 ? Done(1, "Linked account deleted") : Done(0, "Linked account not found"));
        });

        app.MapGet("/api/User/{placeGuid}/AddUserVisit", (string placeGuid, Store store) =>
        {
            store.PlaceVisits.Enqueue(placeGuid);
            return Results.Json(Done(1, "Visit added"));
        });
    }

    public record LoginBody(string Username, string Password);

    public static object ToModel(StoredUser user) => new
    {
        Id = user.UserId,
        user.Guid,
        ProfilePicturePath = user.PicturePath,
        user.TouristId,
        user.FirstName,
        user.LastName,
        GenderEnum = user.Gender,
        user.Age,
        Mobile = user.MobileNumber,
        user.Email,
        user.Country,
        user.TownCity,
        user.Address,
    };

    public static object Ok<T>(T value) => new { StatusCode = 200, ResultDescription = "OK", Value = value };

    public static object Failed<T>(string description, T value = default) => new { StatusCode = 404, ResultDescription = description, Value = value };

    /// <summary>A ReturnValue&lt;string&gt; with its status, title and message.</summary>
    public static IResult Answer(int status, string title, string message) => Results.Json(new { StatusCode = status, ResultDescription = title, Value = message });

    /// <summary>A ReturnValue without a value: a Status above zero is success.</summary>
    public static object Done(int status, string message) => new { Status = status, Message = message };
}
