// Part of the backend stand-in (the app's server): the destinations, with their places.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The destinations the server knows, each at its position.</summary>
    public ConcurrentQueue<StoredDestination> Destinations { get; } = new();
}

/// <summary>A destination at its position, with the place its check-in page (found by Guid) stands for.</summary>
public record StoredDestination(string Name, double Lat, double Lng, int Id = 0, string Street = null, string City = null, string State = null, string Zip = null)
{
    public string Guid { get; init; } = System.Guid.NewGuid().ToString();
}
