/*
 * Keeps the signed-in user's linked accounts for the manage-accounts screen. RefreshAccounts pulls
 * the list from DataService and stores it in LinkedAccounts, with the email subset in
 * _LinkedAccounts.EmailAccounts. It builds one LinkedAccountModel row each for email, phone,
 * Facebook, Google and Apple. It also writes each row's record onto the session User by
 * reflection. Every row gets this view model as parent and ToggleButtons as its callback, so a row
 * can switch buttons across the whole page. LinkFB and LinkGoogle start provider sign-in, and the
 * rows' handlers receive the results.
 */
using Mobile.Bases;
using Mobile.Views.ViewPages.AccountPages;
using Plugin.FacebookClient;
using Plugin.FacebookClient.Shared;
using Plugin.GoogleClient;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.LoginModels;
using Project.Models.Models.UserModels;
using Project.Models.Resources;
using Project.Models.ResponseModels.LinkedAccount;
using Project.Models.ViewModels.BindableCollections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Mobile.Enums.Enums;

namespace Mobile.ViewModels.PageModels.LinkedAccounts
{
    public class LinkedAccountsViewModel : BaseViewModel
    {
        public LinkedAccountsViewModel()
        {
            toChangePasswordPageCommand = new Command(ToChangePasswordPage);
        }

        private List<UserLinkedAccountDto> linkedAccounts;

        public List<UserLinkedAccountDto> LinkedAccounts
        {
            set
            {
                linkedAccounts = value;
                OnPropertyChanged(nameof(LinkedAccounts));
            }
        }

        /// <summary>
        /// Raises PropertyChanged with the name "NotifyChanged", which no property here has. Only
        /// listeners watching for that name react.
        /// </summary>
        public void NotifyChange()
        {
            OnPropertyChanged("NotifyChanged");
        }

        private bool areButtonsEnabled;

        public bool AreButtonsEnabled
        {
            set
            {
                areButtonsEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IsApple and CanChangePassword read Preferences on each get and raise no change of their
        /// own. Their bindings refresh only when they are raised here.
        /// </summary>
        public void ToggleButtons(bool enable)
        {
            AreButtonsEnabled = enable;
            OnPropertyChanged("AreButtonsEnabled");
            OnPropertyChanged(nameof(IsApple));
            OnPropertyChanged(nameof(CanChangePassword));
        }

        private LinkedAccountModel email;

        public LinkedAccountModel Email
        {
            get => email;
            set
            {
                email = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel mobile;

        public LinkedAccountModel Mobile
        {
            get => mobile;
            set
            {
                mobile = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel facebook;

        public LinkedAccountModel Facebook
        {
            get => facebook;
            set
            {
                facebook = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel google;

        public LinkedAccountModel Google
        {
            get => google;
            set
            {
                google = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel apple;

        public LinkedAccountModel Apple
        {
            get => apple;
            set
            {
                apple = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pushes modal pages and hands back what each closed with.
        /// </summary>
        public ResultNavigation Navigation { get; } = new ResultNavigation();

        /// <summary>
        /// Reads SessionGlobal each time, so it always reflects the current session user.
        /// </summary>
        public User _User => SessionGlobal._User;

        /// <summary>
        /// Created once per view model. RefreshAccounts clears and refills its EmailAccounts.
        /// </summary>
        public LinkedAccountsStore _LinkedAccounts { get; } = new LinkedAccountsStore();

        private RxObservableCollection<ResponseModelLinkedAccount> linkedAccountsItemsCollection;

        public RxObservableCollection<ResponseModelLinkedAccount> LinkedAccountsItemsCollection
        {
            get => linkedAccountsItemsCollection;
            set
            {
                linkedAccountsItemsCollection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Puts the e-mail account in the list in place of the one with its address; it becomes the row's record.
        /// </summary>
        public UserLinkedAccountDto updateEmailAccounts(UserLinkedAccountDto dto)
        {
            // Matches on account_id, not on the address. A dto with an unseen id is appended, and
            // the list grows by one.
            var old = _LinkedAccounts.EmailAccounts.FirstOrDefault(a => a.account_id == dto.account_id);
            if (old != null)
                _LinkedAccounts.EmailAccounts.Remove(old);
            _LinkedAccounts.EmailAccounts.Add(dto);
            return dto;
        }

        /// <summary>
        /// Signs in to Facebook and asks for the profile, which the row's OnUserData handler receives
        /// (with an error status when sign-in did not complete).
        /// </summary>
        public async Task LinkFB()
        {
            // Sign-in is awaited, and the profile request for id, name and email follows it
            // whatever the outcome.
            await CrossFacebookClient.Current.LoginAsync(FBPermissions.Email);
            await CrossFacebookClient.Current.RequestUserDataAsync(new[] { "id", "name", "email" }, new[] { FBPermissions.Email });
        }

        /// <summary>
        /// Signs in to Google; the row's OnLogin handler receives the outcome.
        /// </summary>
        public Task LinkGoogle()
        {
            // Login is not awaited. The returned task is already complete, so awaiting callers do
            // not wait for sign-in.
            CrossGoogleClient.Current.Login();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the user's linked accounts from the backend (the old ones stay when that fails),
        /// sets the session user's link of each kind and builds one row per kind.
        /// </summary>
        public async Task RefreshAccounts()
        {
            // On any status other than OK it returns before touching state, so earlier rows and
            // session links stay as they were.
            var response = await Services.DataService.RefreshLinkedAccountsAsync();
            if (response.Status != RequestStatus.OK)
                return;
            // Message must hold a List<ResponseModelLinkedAccount>; the cast throws otherwise.
            var accounts = ((List<ResponseModelLinkedAccount>)response.Message).ToList<UserLinkedAccountDto>();
            LinkedAccounts = accounts;
            _LinkedAccounts.EmailAccounts.Clear();
            // Selects records whose AccountType text equals "EMAIL" ignoring case.
            foreach (var account in accounts.Where(a => a.AccountType.ToString().Equals(nameof(UserLinkedAccountTypeEnums.EMAIL), StringComparison.OrdinalIgnoreCase)))
                _LinkedAccounts.EmailAccounts.Add(account);
            LinkedAccountModel Row(UserLinkedAccountTypeEnums type)
            {
                // Takes the first record of the kind, or null. A null is written to the User
                // property too, which clears that link on the session user.
                var record = accounts.FirstOrDefault(a => a.AccountType.ToString().Equals(type.ToString(), StringComparison.OrdinalIgnoreCase));
                // type.GetProp() must name a settable User property whose type accepts the record.
                typeof(User).GetProperty(type.GetProp()).SetValue(SessionGlobal._User, record);
                return new LinkedAccountModel { Type = type, parent = this, _ToggleButton = ToggleButtons, dto = record };
            }
            // Each call sets one User property as well as building the row.
            Email = Row(UserLinkedAccountTypeEnums.EMAIL);
            Mobile = Row(UserLinkedAccountTypeEnums.Phone);
            Facebook = Row(UserLinkedAccountTypeEnums.FACEBOOK);
            Google = Row(UserLinkedAccountTypeEnums.GOOGLE);
            Apple = Row(UserLinkedAccountTypeEnums.APPLE);
        }

        /// <summary>
        /// Both flags are read from Preferences on every get and default to false.
        /// </summary>
        public bool IsApple => Preferences.Get("IsApple", false);

        public bool CanChangePassword => Preferences.Get("CanChangePassword", false);

        private Command toChangePasswordPageCommand;
        public Command ToChangePasswordPageCommand => toChangePasswordPageCommand;
        private async void ToChangePasswordPage(object o)
        {
            // A new ChangePasswordPage is pushed on each tap.
            await Application.Current.MainPage.Navigation.PushAsync(new ChangePasswordPage());
        }
    }
}
