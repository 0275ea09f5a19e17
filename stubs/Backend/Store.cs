// Part of the backend stand-in (the app's server): its in-memory data.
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
    public byte[] Picture { get; set; }
    public string TouristId { get; set; }
    public string Gender { get; set; }
    public int? Age { get; set; }
    public string Country { get; set; }
    public string TownCity { get; set; }
    public string Address { get; set; }
    public List<StoredLinkedAccount> LinkedAccounts { get; } = new();
}

/// <summary>A user's linked account, in the app's UserLinkedAccountDto shape; AccountType is the kind's name
/// (the app sends the enum's number, read through AccountTypes).</summary>
public class StoredLinkedAccount
{
    public int UserId { get; set; }
    public string site { get; set; }
    public string account_id { get; set; }
    public string LinkNameOrEmail { get; set; }
    public bool? IsVerified { get; set; }
    [System.Text.Json.Serialization.JsonConverter(typeof(AccountTypeConverter))]
    public string AccountType { get; set; }
    public string LinkValue { get; set; }
    public string Status { get; set; }
    public string ApprovalStatus { get; set; }

    /// <summary>The names of the app's UserLinkedAccountTypeEnums, in its order.</summary>
    public static readonly string[] AccountTypes = { "EMail", "Phone", "EMAIL", "FACEBOOK", "GOOGLE", "ANDROID", "IPHONEIDFA", "APPLE", "Facebook", "Google", "Apple" };

    public class AccountTypeConverter : System.Text.Json.Serialization.JsonConverter<string>
    {
        public override string Read(ref System.Text.Json.Utf8JsonReader reader, Type type, System.Text.Json.JsonSerializerOptions options) =>
            reader.TokenType == System.Text.Json.JsonTokenType.Number ? AccountTypes[reader.GetInt32()] : reader.GetString();

        public override void Write(System.Text.Json.Utf8JsonWriter writer, string value, System.Text.Json.JsonSerializerOptions options) =>
            writer.WriteStringValue(value);
    }
}
