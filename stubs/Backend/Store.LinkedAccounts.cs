// Part of the backend stand-in (the app's server): the in-memory data of the LinkedAccounts endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The verification code sent for each linked account added by value, by "userId/value".</summary>
    public ConcurrentDictionary<string, string> LinkCodes { get; } = new();
}

public partial class StoredUser
{
    public string EmailSecondary { get; set; }
    public string MobileSecondary { get; set; }
}
