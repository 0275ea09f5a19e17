// Part of the backend stand-in (the app's server): the in-memory data of the Qr endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The destinations the server knows, each at its position.</summary>
    public ConcurrentQueue<StoredDestination> Destinations { get; } = new();
}

public record StoredDestination(string Name, double Lat, double Lng);
