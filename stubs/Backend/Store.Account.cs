// Part of the backend stand-in (the app's server): the in-memory data of the Account endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The video hosts' videos, as "host/id", with the qualities each comes in.</summary>
    public ConcurrentDictionary<string, string[]> Videos { get; } = new();
}
