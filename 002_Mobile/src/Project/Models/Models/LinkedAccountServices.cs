using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Project.Models.API.User;
using Project.Models.Models.UserModels;
using Xamarin.Forms;

namespace Project.Models.Models
{
    /// <summary>
    /// Adds a linked account to the signed-in user.
    /// </summary>
    public class AddLinkedAccountService
    {
        public Task<ProcessResult> AddLinkedAccount(RequestDetails<object> request)
        {
            throw new NotImplementedException("Linked accounts");
        }
    }

    /// <summary>
    /// Validates the signed-in user before a linked account is added.
    /// </summary>
    public class UserValidateService
    {
        public Task<UserValidateResult> GetUserValidate(UserValidateModel model)
        {
            throw new NotImplementedException("Linked accounts");
        }
    }

    /// <summary>
    /// The session's data (SessionGlobal.db).
    /// </summary>
    public class SessionDb
    {
        public LinkedAccountsTable Linked_Accounts { get; } = new LinkedAccountsTable();
    }

    /// <summary>
    /// The linked accounts of the session's data.
    /// </summary>
    public class LinkedAccountsTable
    {
        public Task<ProcessResult> AddLinkedAccount(AddLinkedAccountRequest request)
        {
            throw new NotImplementedException("Linked accounts");
        }
    }

    /// <summary>
    /// The user's linked accounts held by the linked-accounts list.
    /// </summary>
    public class LinkedAccountsStore
    {
        public EmailAccountList EmailAccounts { get; } = new EmailAccountList();
    }

    /// <summary>
    /// The user's linked e-mail accounts.
    /// </summary>
    public class EmailAccountList : Collection<UserLinkedAccountDto>
    {
        public new Task Remove(UserLinkedAccountDto account)
        {
            base.Remove(account);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Navigation whose modal pages hand back the value they closed with.
    /// </summary>
    public class ResultNavigation
    {
        public Task<object> PushModalAsync(Page page)
        {
            throw new NotImplementedException("Linked accounts");
        }
    }
}
