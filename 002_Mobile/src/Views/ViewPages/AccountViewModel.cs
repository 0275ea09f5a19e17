using System;
using Project.Models.Enums;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// One linked account of the user, found by its guid, for AccountDetailPage.
    /// </summary>
    public class AccountViewModel : IDisposable
    {
        private readonly string guid;

        public AccountViewModel(string guid)
        {
            this.guid = guid;
        }

        /// <summary>
        /// The account's address (a site, an e-mail or a phone number).
        /// </summary>
        public string URL => throw new NotImplementedException("Account details, profile picture, and the account and upload pages");

        public UserLinkedAccountTypeEnums AccountType => throw new NotImplementedException("Account details, profile picture, and the account and upload pages");

        public string Username => throw new NotImplementedException("Account details, profile picture, and the account and upload pages");

        public void Dispose()
        {
        }
    }
}
