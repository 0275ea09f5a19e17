using System;
using System.Linq;
using System.Threading.Tasks;
using Backend;
using Mobile;
using Mobile.DataService;
using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.LoginPages;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.SignIn
{
    using Settings = Mobile.DataService.Settings;

    /// <summary>
    /// Sign-in from the login page the app starts on: by password and by social accounts.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// The tests treat Ana as the first stored user, UserId 1, and a user added after Start as
        /// UserId 2.
        /// </summary>
        private static LoginPage Start(Host host)
        {
            host.Store.AddUser(new StoredUser { Email = "ana@x.org", MobileNumber = "0917", Password = "pw" });
            var app = new Mobile.App();
            Application.Current = app;
            return (LoginPage)((Xamarin.Forms.NavigationPage)app.MainPage).RootPage;
        }

        /// <summary>
        /// Buttons are matched by exact text among the direct children; Single throws when there is
        /// no match or more than one.
        /// </summary>
        private static Button Find(LoginPage page, string text) => ((StackLayout)page.Content).Children.OfType<Button>().Single(b => b.Text == text);

        private static void Press(LoginPage page, string text) => ((IButtonController)Find(page, text)).SendClicked();

        /// <summary>
        /// The first two Entry children are taken as username and password; the only Switch, inside
        /// the one nested StackLayout, selects email mode when on.
        /// </summary>
        private static void Type(LoginPage page, string username, string password, bool isEmail)
        {
            var entries = ((StackLayout)page.Content).Children.OfType<Entry>().ToList();
            entries[0].Text = username;
            entries[1].Text = password;
            ((StackLayout)page.Content).Children.OfType<StackLayout>().Single().Children.OfType<Switch>().Single().IsToggled = isEmail;
        }

        /// <summary>
        /// The token check compares a locally kept user row with Settings.AccessToken, so a row
        /// holding an older token does not count as signed in.
        /// </summary>
        private static bool SignedIn(int userId, string loginType) =>
            Application.Current.MainPage is AppShell && Settings.CurrentUser?.UserId == userId && Settings.CurrentUser.LoginType == loginType
            && new UserDataService().GetUsers().Result.Any(u => u.UserId == userId && u.AccessToken == Settings.AccessToken);

        [Fact]
        public void Password_sign_in_keeps_the_user_and_opens_the_shell_and_logout_shows_the_login_page()
        {
            using var host = new Host();
            // MOBILE_PUSH_TOKEN supplies the device push token; the finally block clears it
            // whether or not the test passes.
            Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", "tok-1");
            try
            {
                var page = Start(host);
                host.Store.AddUser(new StoredUser { Email = "eve@x.org", Password = "pw" });
                var settings = (SettingsViewModel)new SettingsPage().Content.BindingContext;
                Type(page, "EVE@x.org", "pw", true);

                Press(page, "Sign in");

                // Sign-in must also register tok-1 with the server, and a settings view model
                // created before sign-in must report IsLoggedIn.
                Assert.True(Host.Until(() => SignedIn(2, "email") && Settings.AccessToken != null && settings.IsLoggedIn && host.Store.PushTokens.Any(t => t.Token == "tok-1")));
                settings.LogoutCommand.Execute(null);
                // After logout the server holds tok-1 as an OldToken and MainPage is
                // Mobile.App.Navigator again.
                Assert.True(Host.Until(() => !settings.IsLoggedIn && host.Store.PushTokens.Any(t => t.OldToken == "tok-1") && Application.Current.MainPage == Mobile.App.Navigator));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", null);
            }
        }

        [Theory]
        [InlineData("", "pw", true, "Email is Required")]
        [InlineData("", "pw", false, "Phone Number is Required")]
        [InlineData("0917", "", false, "Password is Required")]
        [InlineData("ana@x.org", "bad", true, "Invalid Email or Password")]
        [InlineData("0917", "bad", false, "Invalid Phone Number or Password")]
        [InlineData("bob@x.org", "pw", true, "No account uses this email")]
        public void Password_sign_in_that_fails_shows_its_toast(string username, string password, bool isEmail, string toast)
        {
            using var host = new Host();
            var page = Start(host);
            Type(page, username, password, isEmail);

            Press(page, "Sign in");

            Assert.True(Host.Saw("[toast] " + toast + " (position 2, long)"));
            // The Login request is expected exactly when both username and password are non-empty,
            // so the first three rows send nothing.
            Assert.Equal(username != "" && password != "", host.Store.Requests.Contains("POST /api/SignIn/Login"));
            Assert.IsNotType<AppShell>(Application.Current.MainPage);
        }

        [Theory]
        [InlineData("MOBILE_FACEBOOK_ACCOUNT", "Facebook", "Android")]
        [InlineData("MOBILE_GOOGLE_ACCOUNT", "Google", "Android")]
        [InlineData("MOBILE_APPLE_ACCOUNT", "Apple", "iOS")]
        public void Social_sign_in_keeps_the_user_and_opens_the_shell(string account, string provider, string platform)
        {
            using var host = new Host();
            Environment.SetEnvironmentVariable("MOBILE_PLATFORM", platform);
            // The first press runs with the account set to cancel and the second with a real
            // account; only one SocialLogin request may result, so the cancelled press sends none.
            Environment.SetEnvironmentVariable(account, "cancel");
            Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", "tok-1");
            try
            {
                var page = Start(host);
                Press(page, "Sign in with " + provider);
                // The account value holds id, full name, email and picture address, separated by
                // semicolons.
                Environment.SetEnvironmentVariable(account, "id-1;Ana Cruz;ana@x.org;http://pics/ana.jpg");
                Press(page, "Sign in with " + provider);

                // The Apple button is visible only when MOBILE_PLATFORM is iOS.
                Assert.Equal(platform == "iOS", Find(page, "Sign in with Apple").IsVisible);
                // The login type is the provider name in lower case, so Google becomes google, and
                // the account's email matches Ana, UserId 1.
                Assert.True(Host.Until(() => SignedIn(1, provider.ToLowerInvariant()) && host.Store.PushTokens.Any(t => t.Token == "tok-1")));
                Assert.Single(host.Store.Requests, r => r == "POST /api/SignIn/SocialLogin");
            }
            finally
            {
                Environment.SetEnvironmentVariable("MOBILE_PLATFORM", null);
                Environment.SetEnvironmentVariable(account, null);
                Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", null);
            }
        }

        [Theory]
        [InlineData("MOBILE_FACEBOOK_ACCOUNT", "cancel", "LoginWithFBCommand", null)]
        [InlineData("MOBILE_FACEBOOK_ACCOUNT", "error", "LoginWithFBCommand", null)]
        [InlineData("MOBILE_GOOGLE_ACCOUNT", "cancel", "LoginWithGoogleCommand", null)]
        [InlineData("MOBILE_GOOGLE_ACCOUNT", "error", "LoginWithGoogleCommand", null)]
        [InlineData("MOBILE_APPLE_ACCOUNT", "cancel", "LoginWithAppleCommand", null)]
        [InlineData("MOBILE_APPLE_ACCOUNT", "error", "LoginWithAppleCommand", "Apple sign-in failed.")]
        [InlineData("MOBILE_APPLE_ACCOUNT", "id-1;Ana;;", "LoginWithAppleCommand", "Email Address Is Required To Login, Please Use Another Method To Login")]
        public void Social_sign_in_cancelled_or_failed_asks_no_server(string account, string outcome, string command, string toast)
        {
            using var host = new Host();
            Environment.SetEnvironmentVariable(account, outcome);
            try
            {
                var page = Start(host);
                ((Command)typeof(LoginViewModel).GetProperty(command).GetValue(page.BindingContext)).Execute(null);
                PlatformStandIn.RunPending();

                // Only Apple shows a toast: on error, and for an account with an empty email;
                // Distinct lets a repeated toast count once.
                Assert.Equal(toast == null ? new string[0] : new[] { "[toast] " + toast + " (position 2, long)" }, PlatformStandIn.Shown.Where(s => s.StartsWith("[toast]")).Distinct());
                Assert.DoesNotContain(host.Store.Requests, r => r.Contains("SignIn"));
                // progressBarRunning must be off again after a cancelled or failed attempt.
                Assert.False(((LoginViewModel)page.BindingContext).progressBarRunning);
            }
            finally
            {
                Environment.SetEnvironmentVariable(account, null);
            }
        }

        [Fact]
        public void Login_page_buttons_push_register_and_forgot_password_which_closes_back_to_it()
        {
            using var host = new Host();
            var page = Start(host);

            Press(page, "Register");
            Assert.IsType<Mobile.Views.ViewPages.Registration.RegistrationPage1>(page.Navigation.NavigationStack.Last());
            Press(page, "Forgot password");
            var forgot = Assert.IsType<ForgotPasswordPage>(page.Navigation.NavigationStack.Last());
            new LoginViewModel().GotoRegisterCommand.Execute(null);

            ((IButtonController)((StackLayout)forgot.Content).Children[0]).SendClicked();
            // The forgot page's first child is a button that closes it, after which the
            // RegistrationPage1 pushed earlier is on top again.
            Assert.True(Host.Until(() => page.Navigation.NavigationStack.Last() is Mobile.Views.ViewPages.Registration.RegistrationPage1));
        }

        [Fact]
        public async Task New_login_page_opens_terms_and_privacy_hides_on_background_tap_and_closes()
        {
            using var host = new Host();
            var page = Start(host);
            // NewLoginPage gets a SettingsViewModel and is wrapped in its own NavigationPage
            // pushed modally, so the Terms and Privacy pages land on that inner stack and closing
            // empties the outer ModalStack.
            var login = new NewLoginPage(new SettingsViewModel());
            await page.Navigation.PushModalAsync(new Xamarin.Forms.NavigationPage(login));
            login.SendAppearing();
            var group = login.FindByName<StackLayout>("GroupView");
            // GroupView's children are taken by index: 0 closes the modal, 1 opens Terms and
            // Conditions, 2 opens Privacy Policy.
            Button Button(int i) => (Button)group.Children[i];

            // Tapping the background must hide GroupView and bring its opacity to 0.
            var background = login.FindByName<BoxView>("HomePageBackGround");
            ((TapGestureRecognizer)background.GestureRecognizers[0]).SendTapped(background);
            Assert.True(Host.Until(() => !group.IsVisible && group.Opacity == 0));

            ((IButtonController)Button(1)).SendClicked();
            Assert.True(Host.Until(() => login.Navigation.NavigationStack.Last().Title == "Terms and Conditions"));
            ((IButtonController)Button(2)).SendClicked();
            Assert.True(Host.Until(() => login.Navigation.NavigationStack.Last().Title == "Privacy Policy"));

            ((IButtonController)Button(0)).SendClicked();
            Assert.True(Host.Until(() => page.Navigation.ModalStack.Count == 0));
        }
    }
}
