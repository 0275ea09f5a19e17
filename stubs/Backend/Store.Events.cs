// Part of the backend stand-in (the app's server): the in-memory data of the Events endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The push tokens the app posted to api/Firebase/Token, in order.</summary>
    public ConcurrentQueue<PushToken> PushTokens { get; } = new();
}

public class PushToken
{
    public string Token { get; set; }
    public string OldToken { get; set; }
}
