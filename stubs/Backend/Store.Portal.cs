// Part of the backend stand-in (the app's server): the in-memory data of the Portal endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>What each search page of the portal lists, by page name (Explore, Categories, PlaceSearch).</summary>
    public ConcurrentDictionary<string, List<string>> PortalListings { get; } = new();
}
