using System;
using Project.Models.API;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using RestSharp;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// One linked account of the user, found by its guid (its account id), for AccountDetailPage.
    /// </summary>
    public class AccountViewModel : IDisposable
    {
        private readonly string guid;
        private UserLinkedAccountDto account;

        public AccountViewModel(string guid)
        {
            this.guid = guid;
            Load();
        }

        async void Load()
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/User/{guid}/GetLinkedAccount"));
            account = result.IsSuccessful ? result.As<ReturnValue<UserLinkedAccountDto>>().Value : null;
        }

        /// <summary>
        /// The account's address (a site, an e-mail or a phone number); null until it is loaded.
        /// </summary>
        public string URL => account?.site ?? account?.LinkNameOrEmail;

        /// <summary>
        /// The kind, by the first of its case-insensitive names (EMAIL is EMail).
        /// </summary>
        public UserLinkedAccountTypeEnums AccountType => Enum.Parse<UserLinkedAccountTypeEnums>(account.AccountType.ToString(), true);

        public string Username => account?.LinkNameOrEmail;

        public void Dispose()
        {
        }
    }
}
