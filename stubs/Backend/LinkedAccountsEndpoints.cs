// Part of the backend stand-in (the app's server): the LinkedAccounts endpoints.
namespace Backend;

/// <summary>
/// Linked accounts added from the app's linked-accounts screens, over each StoredUser's LinkedAccounts
/// (the list api/User reads). A user's code (_HUserCode) is its user id.
/// </summary>
public static class LinkedAccountsEndpoints
{
    public record AddAccountRequest(string _HUserCode, StoredLinkedAccount Value);

    public record LinkRequest(int UserId, LinkBody linkedAccount);

    /// <summary>A linked account with the verification code (SomeText) the app sends with it.</summary>
    public class LinkBody : StoredLinkedAccount
    {
        public string SomeText { get; set; }
    }

    public static void Map(WebApplication app)
    {
        app.MapGet("/api/LinkedAccounts/{userCode}/ValidateUser", (string userCode, Store store) =>
            store.Users.Values.FirstOrDefault(u => u.UserId.ToString() == userCode) is { } u
                ? Results.Json(UserEndpoints.Ok(new { Email = u.Email ?? "", EmailSecondary = u.EmailSecondary ?? "", Mobile = u.MobileNumber ?? "", MobileSecondary = u.MobileSecondary ?? "" }))
                : Results.Json(UserEndpoints.Failed<object>("User not found")));

        // An e-mail or mobile added by value is kept unverified until its code comes back.
        app.MapPost("/api/LinkedAccounts/AddAccount", (AddAccountRequest r, Store store) =>
        {
            var user = store.Users.Values.FirstOrDefault(u => u.UserId.ToString() == r._HUserCode);
            if (user == null)
                return UserEndpoints.Answer(404, "Account Not Found", "No account matches this user");
            var a = r.Value;
            lock (user.LinkedAccounts)
            {
                if (user.LinkedAccounts.Any(l => string.Equals(l.LinkValue, a.LinkValue, StringComparison.OrdinalIgnoreCase)))
                    return UserEndpoints.Answer(409, "Account Exists", "You've already have this account linked");
                user.LinkedAccounts.Add(new StoredLinkedAccount { UserId = user.UserId, site = a.AccountType, AccountType = a.AccountType, account_id = a.LinkValue, LinkNameOrEmail = a.LinkValue, LinkValue = a.LinkValue, IsVerified = false, Status = a.Status, ApprovalStatus = a.ApprovalStatus });
            }
            // Sent as a mail or SMS service would deliver it: written with its recipient to standard output.
            var code = store.LinkCodes[user.UserId + "/" + a.LinkValue] = Random.Shared.Next(100000, 1000000).ToString();
            Console.WriteLine("Verification code " + code + " sent to " + a.LinkValue);
            return UserEndpoints.Answer(200, "Account Added", "A verification code was sent to " + a.LinkValue);
        });

        // Saves a link; one carrying a code (SomeText) is verified by it.
        app.MapPost("/api/LinkedAccounts/AddLinkedAccount", (LinkRequest r, Store store) =>
        {
            if (!store.Users.TryGetValue(r.UserId, out var user))
                return Results.Json(UserEndpoints.Failed<object>("User not found"));
            var a = r.linkedAccount;
            if (a.SomeText != null)
            {
                if (!store.LinkCodes.TryGetValue(user.UserId + "/" + a.LinkValue, out var code) || code != a.SomeText)
                    return Results.Json(UserEndpoints.Failed<object>("Incorrect verification code"));
                store.LinkCodes.TryRemove(user.UserId + "/" + a.LinkValue, out _);
                a.IsVerified = true;
            }
            a.UserId = user.UserId;
            a.AccountType = a.site ?? a.AccountType;
            var saved = new StoredLinkedAccount { UserId = a.UserId, site = a.site, account_id = a.account_id, LinkNameOrEmail = a.LinkNameOrEmail, IsVerified = a.IsVerified, AccountType = a.AccountType, LinkValue = a.LinkValue, Status = a.Status, ApprovalStatus = a.ApprovalStatus };
            lock (user.LinkedAccounts)
            {
                user.LinkedAccounts.RemoveAll(l => string.Equals(l.AccountType, saved.AccountType, StringComparison.OrdinalIgnoreCase) && l.account_id == saved.account_id);
                user.LinkedAccounts.Add(saved);
            }
            return Results.Json(UserEndpoints.Ok(new { linkedAccount = saved }));
        });
    }
}
