using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The place guids of the visits users recorded (api/User/{placeGuid}/AddUserVisit).</summary>
    public ConcurrentQueue<string> PlaceVisits { get; } = new();
}
