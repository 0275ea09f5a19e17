namespace Project.Models.API.User
{
    /// <summary>
    /// The profile a linked account's provider gives.
    /// </summary>
    public class ProfileDto
    {
        public string email { get; set; }
        public string username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
