// Part of the backend stand-in (the app's server): the in-memory data of the Passwords endpoints.
using System.Collections.Concurrent;

namespace Backend;

public partial class Store
{
    /// <summary>The verification code of each user who asked to reset a forgotten password, by user id.</summary>
    public ConcurrentDictionary<int, string> PasswordResets { get; } = new();
}
