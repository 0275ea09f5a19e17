using Project.Models.Models.UserModels;

namespace Project.Models.API.User
{
    /// <summary>
    /// A request to link an account to a user, with the device headers and the profile it brings.
    /// </summary>
    public class AddLinkedAccountRequest
    {
        public int UserId { get; set; }
        public UserLinkedAccountDto linkedAccount { get; set; }
        public HeadersDto headers { get; set; }
        public ProfileDto user { get; set; }
    }
}
