// Part of the backend stand-in (the app's server): the in-memory data of the Checkin endpoints.
namespace Backend;

public partial class StoredUser
{
    /// <summary>The ids of the places the user is a member of.</summary>
    public List<int> Memberships { get; } = new();
}
