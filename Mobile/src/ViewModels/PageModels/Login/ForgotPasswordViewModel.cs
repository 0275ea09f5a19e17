/*
 * Backs the forgot-password form, where the user enters an email, mobile number or UPN. IsUseEmail
 * switches between email and mobile modes, clearing Username and updating the keyboard,
 * placeholder, labels and theme colours. ChangeTypeCommand flips the mode and saves the cleared
 * entry in toBeRemoved. ForgotPassword classifies the entry with several patterns and builds a
 * NotificationDto with the reference id and UPN. It calls NotificationProcess.ForgotPassword. On
 * success it reaches a ForgotPasswordVerificationPage by one of three routes, chosen by the
 * navigation stack, AccountID.REGEX_LINKED and the "ForgotPasswordState" preference.
 */
using Mobile.Bases;
using Mobile.Pages.Login;
using Mobile.Pages.QRs;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.LoginPages;
using Project.Models.Enums;
using Project.Models.Misc;
using Project.Models.Models;
using Project.Models.Models.LoginModels;
using Project.Models.Models.NotificationModels;
using Project.Models.Resources;
using Rg.Plugins.Popup.Services;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.Login
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        private bool isUseEmail;

        public ForgotPasswordViewModel()
        {
            // Runs the IsUseEmail setter with false. The form therefore starts in mobile mode,
            // with a numeric keyboard and mobile placeholder overriding the email initializers
            // below.
            IsUseEmail = false;
            forgotPasswordCommand = new Command(ForgotPassword);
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

        public string IconLogoPath { get; } = "logo1.png";

        private string username;

        public string Username
        {
            get => username;
            set
            {
                username = value;
                OnPropertyChanged((nameof(Username)));
            }
        }

        /// <summary>
        /// Every assignment, even of the current value, clears Username, reapplies theme colours
        /// and raises all dependent changes.
        /// </summary>
        public bool IsUseEmail
        {
            set
            {
                if (value)
                {
                    UsernameKeyboard = Keyboard.Email;
                    username = Username;
                    // Clears the entry whenever the mode is set.
                    Username = string.Empty;
                    PlaceHolder = "Enter primary or secondary email";
                    OnPropertyChanged($"{nameof(UsernameKeyboard)}");
                    OnPropertyChanged($"{nameof(Label)}");
                    OnPropertyChanged($"{nameof(ResetString)}");
                    OnPropertyChanged($"{nameof(PlaceHolder)}");
                }
                else
                {
                    UsernameKeyboard = Keyboard.Numeric;
                    username = Username;
                    Username = string.Empty;
                    PlaceHolder = "Enter primary or secondary mobile, or UPN";
                    OnPropertyChanged($"{nameof(UsernameKeyboard)}");
                    OnPropertyChanged($"{nameof(Label)}");
                    OnPropertyChanged($"{nameof(ResetString)}");
                    OnPropertyChanged($"{nameof(PlaceHolder)}");
                }
                // Label, ResetString and TypeString are computed from isUseEmail. They are raised
                // again below, after the field is stored.
                isUseEmail = value;
                // Resets theme defaults through a new AppThemeViewModel, applies ChangeThemeColor,
                // then raises "CurrentTheme" for bindings.
                new AppThemeViewModel().DefaultColorsForChange();
                ChangeThemeColor();
                OnPropertyChanged("CurrentTheme");
                OnPropertyChanged($"{nameof(ChangeTypeCommand)}");
                OnPropertyChanged(nameof(TypeString));
                OnPropertyChanged(nameof(Label));
                OnPropertyChanged(nameof(ResetString));
            }
        }

        public Keyboard UsernameKeyboard { get; private set; } = Keyboard.Email;

        public string PlaceHolder { get; private set; } = "Enter primary or secondary email";

        /// <summary>
        /// Names the other mode for the switch button: email mode reads "Use Mobile".
        /// </summary>
        public string TypeString => $"Use {(isUseEmail ? "Mobile" : "Email")}";

        private string TypeStringOpposite => $"Use {(isUseEmail ? "Email" : "Mobile")}";

        public string Label => $"{(isUseEmail ? "Registered Email" : "Registered Mobile")}";

        public string ResetString => $"Username or {(isUseEmail ? "Email" : "Mobile")} has to match";

        private string toBeRemoved;

        /// <summary>
        /// A new Command is built on each get. The entry is saved to toBeRemoved for the failure
        /// path of ForgotPassword, then cleared, and the mode flips.
        /// </summary>
        public Command ChangeTypeCommand => new Command(() =>
        {
            toBeRemoved = Username;
            Username = string.Empty;
            IsUseEmail = !isUseEmail;
        });

        public Command forgotPasswordCommand;

        public Command ForgotPasswordCommand => forgotPasswordCommand;

        private async void ForgotPassword(object sender)
        {
            var refId = Username;
            var scanner = Regex.IsMatch(refId, UPNFeature.SCANNER_REGEX_PATTERN);
            var loginEmail = Regex.IsMatch(refId, RegexActions.EMAIL);
            var loginNumber = Regex.IsMatch(refId, RegexActions.NUMERIC);
            var loginUPN = Regex.IsMatch(refId, RegexActions.UPN);

            if (loginUPN || loginEmail || loginNumber || scanner || AccountID.REGEX_LINKED.Equals(true))
            {
                refId = loginEmail && isUseEmail
                    ? refId
                    : loginNumber && !isUseEmail
                        ? refId
                        : AccountID.REGEX_LINKED.Equals(true)
                            ? AccountID
                            : refId;
            }

            // A refId matching REGEX_LINKED_STRING is replaced by AccountID's Email or Mobile
            // value for the current mode. UPN and _HUserCode are sent empty when UPN is empty.
            var verification = new NotificationDto
            {
                IsForgotVerification = true,
                ReferenceID = !Regex.IsMatch(refId, AccountConstants.REGEX_LINKED_STRING) ? refId : isUseEmail ? AccountID.Email.Value : AccountID.Mobile.Value,
                UPN = !String.IsNullOrEmpty(UPN) ? UPN.GeneratUPN(UPNEnumStrings.Accounts) : String.Empty,
                IsUseEmail = isUseEmail,
                _HUserCode = !String.IsNullOrEmpty(UPN) ? UPN.GeneratUPN(UPNEnumStrings.Accounts).UserCode : String.Empty
            };

            var returnValue = await new NotificationProcess().ForgotPassword(verification);

            if (returnValue.IsSuccess)
            {
                var mainPage = new MaintenancePage { Title = returnValue.Message, BindingContext = returnValue };
                var forgotPasswordPage = new ForgotPasswordPage();
                var forgotPasswordVerificationpage = new ForgotPasswordVerificationPage(returnValue);
                // Captured before any popping. It is the fourth stack entry when more than three
                // pages are stacked and the entry was not a UPN, and null otherwise.
                var navigatedPage = !loginUPN && Application.Current.MainPage.Navigation.NavigationStack.Count > 3 ? Application.Current.MainPage.Navigation.NavigationStack[3] : null;

                // With two or more pages stacked and a popup open, that popup and the current page
                // close without animation. Otherwise the status popup shows for 1 second.
                if (Application.Current.MainPage.Navigation.NavigationStack.Count >= 2 && PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(false);
                    await Application.Current.MainPage.Navigation.PopAsync(false);
                }
                else
                {
                    await PopupNavigation.Instance.PushAsync(mainPage);
                    await Task.Delay(1000);
                }

                // When the captured page was a LoginPage or the linked flag is set, the current
                // page is replaced by the verification page without animation.
                if (navigatedPage is LoginPage || AccountID.REGEX_LINKED)
                {
                    await Application.Current.MainPage.Navigation.PopAsync(false);
                    await Application.Current.MainPage.Navigation.PushAsync(forgotPasswordVerificationpage, false);
                }
                else if (Preferences.Get("ForgotPasswordState", false))
                {
                    // The preference is cleared first, so this route runs once per setting. A new
                    // ForgotPasswordPage replaces the current page, and the verification page goes
                    // on top 1 second later.
                    Preferences.Set("ForgotPasswordState", false);
                    await Application.Current.MainPage.Navigation.PopAsync();
                    forgotPasswordPage = new ForgotPasswordPage();
                    await Application.Current.MainPage.Navigation.PushAsync(forgotPasswordPage);
                    await Task.Delay(1000);
                    await Application.Current.MainPage.Navigation.PushAsync(forgotPasswordVerificationpage);
                }
                else
                {
                    await Application.Current.MainPage.Navigation.PushAsync(forgotPasswordVerificationpage);
                }
            }
            else
            {
                // && binds tighter than ||. UPN is restored for a scanner match, a set linked
                // flag, or a UPN entry equal to UPN. Otherwise the text saved by the last
                // ChangeTypeCommand is restored, which is null if the command never ran.
                Username = scanner || AccountID.REGEX_LINKED || loginUPN && refId.Equals(UPN) ? UPN : toBeRemoved;
                await App.Current.MainPage.DisplayAlert("Error while trying to recover your password!", returnValue.Message, "OK");
            }
        }
    }
}
