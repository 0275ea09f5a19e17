using SQLite;

namespace Project.Models.Models
{
    /// <summary>
    /// A signed-in user kept in the local store; the signed-in one is App.User.
    /// </summary>
    public class LocalUserDataModel : AppUser
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int UserLoginId { get; set; }
        public int UserId { get; set; }
        public string AccessToken { get; set; }
    }
}
