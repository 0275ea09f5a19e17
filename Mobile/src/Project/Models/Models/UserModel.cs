namespace Project.Models.Models
{
    /// <summary>
    /// A user's details as the backend returns them.
    /// </summary>
    public class UserModel
    {
        public int Id { get; set; }
        public string Guid { get; set; }
        public string ProfilePicturePath { get; set; }
        public string TouristId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string GenderEnum { get; set; }
        public int? Age { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Country { get; set; }
        public string TownCity { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// The signed-in user's identity as the login call returns it.
    /// </summary>
    public class MobileAuthUserModel
    {
        public int UserId { get; set; }
        public string Guid { get; set; }
        public string Email { get; set; }
    }
}
