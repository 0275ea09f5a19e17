/*
 * Backs the change-password form. UpdatePasswordCommand runs UpdatePassword. That method accepts
 * the entries only in combinations set by the AuthenticateOldPassword flag and the REGEX_PASSWORD
 * pattern, then checks the confirmation. The request's action depends on whether OldPassword
 * equals the logged-in account's stored password. On success it leaves the current screens and
 * pushes a LoginPage built from the result. Failures show alerts. Both password-visibility flags
 * are also written to Preferences.
 */
using Mobile.Bases;
using Mobile.Pages.Login;
using Mobile.Pages.QRs;
using Mobile.Views.ViewPages;
using Project.Models.Enums;
using Project.Models.Models;
using Project.Models.Models.LoginModels;
using Project.Models.Resources;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.Login
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Write-only, and keeps no field. Its value exists only in Preferences under
        /// "showOldPassword".
        /// </summary>
        private bool showOldPassword
        {
            set
            {
                Preferences.Set("showOldPassword", value);
                OnPropertyChanged();
            }
        }

        private bool authenticateOldPassword;

        /// <summary>
        /// Keeps the field and the "authenticateOldPassword" preference in step.
        /// </summary>
        public bool AuthenticateOldPassword
        {
            set
            {
                authenticateOldPassword = value;
                Preferences.Set("authenticateOldPassword", value);
                OnPropertyChanged();
            }
        }

        private string oldPassword;
        public string OldPassword
        {
            get => oldPassword;
            set
            {
                if (oldPassword != value)
                {
                    oldPassword = value;
                    OnPropertyChanged(nameof(OldPassword));
                }
            }
        }

        private string newPassword;
        public string NewPassword
        {
            get => newPassword;
            set
            {
                if (newPassword != value)
                {
                    newPassword = value;
                    OnPropertyChanged(nameof(NewPassword));
                }
            }
        }

        private string confirmPassword;
        public string ConfirmPassword
        {
            get => confirmPassword;
            set
            {
                if (confirmPassword != value)
                {
                    confirmPassword = value;
                    OnPropertyChanged(nameof(ConfirmPassword));
                }
            }
        }

        public string Title { get; } = "Change Password";

        private Command updatePasswordCommand;

        public Command UpdatePasswordCommand => updatePasswordCommand;

        public ChangePasswordViewModel()
        {
            updatePasswordCommand = new Command(UpdatePassword);
        }

        private async void UpdatePassword(object o)
        {
            BusyText = "Updating...";

            // Accepted cases: the flag off with old empty and new entered (new is not
            // pattern-checked here); or old and new both entered and both matching the pattern; or
            // old entered and matching with new empty, under either flag value. For example, with
            // the flag on, old empty and new entered, none of these holds, so the "New Password
            // needs to be entered" alert shows.
            if ((!authenticateOldPassword && String.IsNullOrEmpty(OldPassword) && !String.IsNullOrEmpty(NewPassword))
                || (!String.IsNullOrEmpty(OldPassword) && Regex.IsMatch(OldPassword.Trim(), Project.Models.Misc.UserAccountFeature.REGEX_PASSWORD) && !String.IsNullOrEmpty(NewPassword) && Regex.IsMatch(NewPassword.Trim(), Project.Models.Misc.UserAccountFeature.REGEX_PASSWORD))
                || (authenticateOldPassword && !String.IsNullOrEmpty(OldPassword) && Regex.IsMatch(OldPassword.Trim(), Project.Models.Misc.UserAccountFeature.REGEX_PASSWORD) && String.IsNullOrEmpty(NewPassword))
                || (!authenticateOldPassword && !String.IsNullOrEmpty(OldPassword) && Regex.IsMatch(OldPassword.Trim(), Project.Models.Misc.UserAccountFeature.REGEX_PASSWORD) && String.IsNullOrEmpty(NewPassword)))
            {
                // Compares exactly, case included, and without trimming, although the pattern
                // checks trim.
                var matchCurrentPassword = LoggedInUserFeature.LoggedUserAccount.Password.Equals(OldPassword);

                // An empty confirmation passes only if NewPassword is empty too. Otherwise
                // NewPassword must be entered, the trimmed confirmation must match the pattern and
                // NewPassword must equal it exactly. For example, new "Abc1" with confirmation ""
                // fails and shows the mismatch alert.
                if (String.IsNullOrEmpty(ConfirmPassword) ? String.IsNullOrEmpty(NewPassword) : (!String.IsNullOrEmpty(NewPassword) && Regex.IsMatch(ConfirmPassword.Trim(), Project.Models.Misc.UserAccountFeature.REGEX_PASSWORD) && NewPassword.Equals(ConfirmPassword)))
                {
                    // A matching old password is sent with CHANGE_PASSWORD. Otherwise an empty
                    // password is sent with UPDATE_PASSWORD.
                    var returnValue = await new UserLoginProcess().UpdatePassword(new RequestDetails
                    {
                        UPN = LoggedInUserFeature.LoggedUserProfile.UPN.GeneratUPN(UPNEnumStrings.Accounts),
                        Password = matchCurrentPassword ? OldPassword : String.Empty,
                        NewPassword = NewPassword,
                        Action = matchCurrentPassword ? AccountConstants.CHANGE_PASSWORD : AccountConstants.UPDATE_PASSWORD,
                        _HUserCode = LoggedInUserFeature.LoggedUserProfile.UPN.UserCode
                    });

                    if (returnValue.IsSuccess)
                    {
                        var mainPage = new MaintenancePage { Title = returnValue.Message, BindingContext = returnValue };

                        // Reads the second stack entry, so the stack must hold at least two pages.
                        // Under a QRLoginPage the open popup and the current page close without
                        // animation. Otherwise the status popup shows for 1 second.
                        if (App.Current.MainPage.Navigation.NavigationStack[1] is QRLoginPage)
                        {
                            await PopupNavigation.Instance.PopAsync(false);
                            await Application.Current.MainPage.Navigation.PopAsync(false);
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(mainPage);
                            await Task.Delay(1000);
                        }
                        // Closes every popup, the status popup included, before LoginPage is
                        // pushed.
                        await PopupNavigation.Instance.PopAllAsync();
                        await Application.Current.MainPage.Navigation.PushAsync(new LoginPage(returnValue));

                        showOldPassword = false;
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert(returnValue.Title, returnValue.Message, "OK");
                    }
                }
                else
                {
                    await App.Current.MainPage.DisplayAlert("Can't Update Password", "New Password and Confirmation Password Don't Match", "OK");
                }
            }
            else
            {
                await App.Current.MainPage.DisplayAlert("Can't Update Password", "New Password needs to be entered", "OK");
            }
        }
    }
}
