// Part of the backend stand-in (the app's server): the in-memory data of the Settings endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The documents every user must upload.</summary>
    public List<string> RequiredDocuments { get; } = new();

    /// <summary>The travel advisories in force.</summary>
    public List<string> TravelAdvisories { get; } = new();

    /// <summary>The device UUIDs logged out, in order.</summary>
    public ConcurrentQueue<string> LoggedOutDevices { get; } = new();
}

public partial class StoredUser
{
    /// <summary>The user's logins by type: "email", "facebook", "google", "apple".</summary>
    public List<string> LoginTypes { get; } = new();
}
