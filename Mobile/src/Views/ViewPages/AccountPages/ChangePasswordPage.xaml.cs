/*
 * Password-change screen whose view model is told whether the old password must be checked; the
 * old-password field is shown only in that case.
 */
using System;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class ChangePasswordPage : ContentPage
    {
        public ChangePasswordPage(bool AuthenticateOldPassword = true)
        {
            InitializeComponent();
            PasswordFieldOld.IsVisible = AuthenticateOldPassword;
            BindingContext = new ViewModels.PageModels.Login.ChangePasswordViewModel { AuthenticateOldPassword = AuthenticateOldPassword };
        }
        private async void Button_Close(Object sender, EventArgs e)
        {
            // Inserting SettingsPage under this page and then popping leaves SettingsPage on top,
            // whatever page was beneath before.
            Navigation.InsertPageBefore(new SettingsPage(), this);
            await Navigation.PopAsync();
        }
    }
}
