using Mobile.Bases;
using Mobile.Pages.ChangePasswords;
using Mobile.Pages.LinkedAccounts;
using Mobile.Pages.Logins;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.LinkedAccountModels;
using Project.Models.Models.LoginModels;
using Project.Models.Models.UserModels;
using Project.Models.Resources;
using System;
using System.Collections.Generic;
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
