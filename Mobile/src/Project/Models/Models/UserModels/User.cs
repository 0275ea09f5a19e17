using System.Threading.Tasks;

namespace Project.Models.Models.UserModels
{
    /// <summary>
    /// The session user. Each linked-account property is named after its
    /// UserLinkedAccountTypeEnums member (the name GetProp() gives), so it can be cleared by name.
    /// </summary>
    public class User
    {
        public UserMembership Membership { get; set; } = new UserMembership();
        public UserPerson Person { get; set; } = new UserPerson();

        public UserLinkedAccountDto EMAIL { get; set; }
        public UserLinkedAccountDto FACEBOOK { get; set; }
        public UserLinkedAccountDto GOOGLE { get; set; }
        public UserLinkedAccountDto APPLE { get; set; }
        public UserLinkedAccountDto ANDROID { get; set; }
        public UserLinkedAccountDto IPHONEIDFA { get; set; }
        public UserLinkedAccountDto Phone { get; set; }

        /// <summary>
        /// Removes the linked account on the server.
        /// </summary>
        public async Task<ProcessResult> RemoveLinkedAccountAsync(UserLinkedAccountDto account)
        {
            var result = await new Mobile.API.UserLinkedAccounts().DeleteLinkedAccount(account.account_id, account.AccountType);
            return new ProcessResult { IsSuccess = result?.Status > 0, Message = result?.Message ?? "The server could not be reached" };
        }
    }
}
