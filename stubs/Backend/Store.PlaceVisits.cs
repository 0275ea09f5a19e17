// Part of the backend stand-in (the app's server): the place visits the User endpoints record.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The place guids of the visits users recorded (api/User/{placeGuid}/AddUserVisit).</summary>
    public ConcurrentQueue<string> PlaceVisits { get; } = new();
}
