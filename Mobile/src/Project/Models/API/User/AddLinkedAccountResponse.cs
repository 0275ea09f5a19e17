using Project.Models.Models.UserModels;

namespace Project.Models.API.User
{
    /// <summary>
    /// The server's answer to an added linked account: the account as saved. It is also the
    /// ProcessResult the verification popup closes with.
    /// </summary>
    public class AddLinkedAccountResponse : Project.Models.Models.ProcessResult
    {
        public UserLinkedAccountDto linkedAccount { get; set; }
    }
}
