using System.Collections.Concurrent;

namespace Backend;

/// <summary>
/// The server's data, in memory.
/// </summary>
public partial class Store
{
    private int _nextId = 1;

    public ConcurrentDictionary<int, StoredUser> Users { get; } = new();

    /// <summary>Every request the app made, as "METHOD path", so a run can read what reached the server.</summary>
    public ConcurrentQueue<string> Requests { get; } = new();

    public StoredUser AddUser(StoredUser user)
    {
        user.UserId = Interlocked.Increment(ref _nextId) - 1;
        if (string.IsNullOrEmpty(user.Guid))
            user.Guid = System.Guid.NewGuid().ToString();
        Users[user.UserId] = user;
        return user;
    }
}

public partial class StoredUser
{
    public int UserId { get; set; }
    public string Guid { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string MobileNumber { get; set; }
    public string Password { get; set; }
    public string PicturePath { get; set; }
}
