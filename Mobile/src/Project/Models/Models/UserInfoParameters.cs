namespace Project.Models.Models
{
    /// <summary>
    /// The account details sent when the user saves them.
    /// </summary>
    public class UserInfoParameters
    {
        public string ProfilePicturePath { get; set; }
        public string FullName { get; set; }
        public string GenderEnum { get; set; }
        public string Age { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
        public string TownCity { get; set; }
        public string Country { get; set; }
    }
}
