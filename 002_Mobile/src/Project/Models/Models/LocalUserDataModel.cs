using SQLite;

namespace Project.Models.Models
{
    /// <summary>
    /// A signed-in user kept in the local store.
    /// </summary>
    public class LocalUserDataModel
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int UserLoginId { get; set; }
        public int UserId { get; set; }
        public string AccessToken { get; set; }
        public string MobileNumber { get; set; }
        public string LoginType { get; set; }
    }
}
