using Project.Models.Models.UserModels;

namespace Project.Models.API.User
{
    /// <summary>
    /// The server's answer to an added linked account: the account as saved.
    /// </summary>
    public class AddLinkedAccountResponse
    {
        public UserLinkedAccountDto linkedAccount { get; set; }
    }
}
