using Mobile.Bases;
using Mobile.Pages.LinkedAccounts;
using Mobile.Views.ViewPages.AccountPages;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.LoginModels;
using Project.Models.Models.UserModels;
using Project.Models.Resources;
using Project.Models.ResponseModels.LinkedAccount;
using Project.Models.ViewModels.BindableCollections;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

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
            set
            {
                email = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel mobile;

        public LinkedAccountModel Mobile
        {
            set
            {
                mobile = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel facebook;

        public LinkedAccountModel Facebook
        {
            set
            {
                facebook = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel google;

        public LinkedAccountModel Google
        {
            set
            {
                google = value;
                OnPropertyChanged();
            }
        }

        private LinkedAccountModel apple;

        public LinkedAccountModel Apple
        {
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

        public User _User => SessionGlobal._User;

        public LinkedAccountsStore _LinkedAccounts { get; } = new LinkedAccountsStore();

        private RxObservableCollection<ResponseModelLinkedAccount> linkedAccountsItemsCollection;

        public RxObservableCollection<ResponseModelLinkedAccount> LinkedAccountsItemsCollection
        {
            set
            {
                linkedAccountsItemsCollection = value;
                OnPropertyChanged();
            }
        }

        public UserLinkedAccountDto updateEmailAccounts(UserLinkedAccountDto dto)
        {
            throw new NotImplementedException("Linked accounts");
        }

        public Task LinkFB()
        {
            throw new NotImplementedException("Linked accounts");
        }

        public Task LinkGoogle()
        {
            throw new NotImplementedException("Linked accounts");
        }

        public Task RefreshAccounts()
        {
            throw new NotImplementedException("Linked accounts");
        }

        public bool IsApple => Preferences.Get("IsApple", false);

        public bool CanChangePassword => Preferences.Get("CanChangePassword", false);

        private Command toChangePasswordPageCommand;
        public Command ToChangePasswordPageCommand => toChangePasswordPageCommand;
        private async void ToChangePasswordPage(object o)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new ChangePasswordPage());
        }
    }
}
