namespace Backend;

public partial class StoredUser
{
    /// <summary>The ids of the places the user is a member of.</summary>
    public List<int> Memberships { get; } = new();
}
