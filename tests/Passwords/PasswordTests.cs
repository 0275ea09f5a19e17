/*
 * Drives the change-password and forgot-password pages against a Host, setting view-model
 * properties and executing their commands instead of typing into the pages. SignedIn adds a user
 * to the Host's Store and fills the static LoggedInUserFeature profile and account that the pages
 * read, so it has to run before a page is opened. Open installs a fresh Application with a
 * navigation page as its main page, clears the popup stack and pushes the page under test; Top
 * reads the last page on that stack. Results are checked through the navigation stack, the stored
 * user's password, the Store's request log and the alerts that Host.Saw finds.
 */
using System.Linq;
using Backend;
using Mobile.Pages.Login;
using Mobile.ViewModels.PageModels.Login;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.AccountPages;
using Mobile.Views.ViewPages.LoginPages;
using Project.Models.Models;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Passwords
{
    /// <summary>
    /// Change password through ChangePasswordPage and forgot password through ForgotPasswordPage.
    /// </summary>
    public class PasswordTests
    {
        /// <summary>
        /// The profile's UPN value and user code are both the stored user's id as text. The cached
        /// account password is set apart from the stored one, so a test can make them differ, as
        /// the second test does with "cached-other". referenceId becomes the profile's ReferenceID
        /// and is null unless given.
        /// </summary>
        private static StoredUser SignedIn(Host host, string cachedPassword, string referenceId = null)
        {
            var user = host.Store.AddUser(new StoredUser { Email = "ana@example.com", MobileNumber = "1012345678", Password = "oldpass-1" });
            var code = user.UserId.ToString();
            // These members are static, so each call replaces whatever signed-in state an earlier
            // test left behind.
            LoggedInUserFeature.LoggedUserProfile = new LoggedUserProfileInfo { UPN = new UpnModel { Value = code, UserCode = code }, ReferenceID = referenceId };
            LoggedInUserFeature.LoggedUserAccount = new LoggedUserAccountInfo { Password = cachedPassword };
            return user;
        }

        /// <summary>
        /// Each call builds a new navigation root with a blank ContentPage underneath, so the page
        /// under test is second on the stack and closing it has a page to land on. Passing app lets
        /// a test use the real Mobile.App instead of a bare Application.
        /// </summary>
        private static T Open<T>(T page, Application app = null) where T : Page
        {
            app ??= new Application();
            Application.Current = app;
            app.MainPage = new Xamarin.Forms.NavigationPage(new ContentPage());
            // PopupNavigation.Instance is shared, so popups left by an earlier test are cleared
            // here; the first test expects an empty popup stack.
            PopupNavigation.Instance.PopAllAsync().Wait();
            // Waiting on the push means the page's BindingContext and named elements are ready
            // when the helper returns.
            app.MainPage.Navigation.PushAsync(page).Wait();
            return page;
        }

        private static Page Top => Application.Current.MainPage.Navigation.NavigationStack.Last();

        /// <summary>
        /// askOld is passed to the page constructor and decides whether the old-password Entry is
        /// visible, which is asserted before the three fields are filled. The update command is
        /// then executed once.
        /// </summary>
        private static ChangePasswordViewModel ChangePassword(bool askOld, string oldPassword, string newPassword, string confirm)
        {
            var page = Open(new ChangePasswordPage(askOld));
            Assert.Equal(askOld, page.FindByName<Entry>("PasswordFieldOld").IsVisible);
            var vm = (ChangePasswordViewModel)page.BindingContext;
            vm.OldPassword = oldPassword;
            vm.NewPassword = newPassword;
            vm.ConfirmPassword = confirm;
            vm.UpdatePasswordCommand.Execute(null);
            return vm;
        }

        [Fact]
        public void Change_password_with_the_old_one_shows_the_message_and_opens_the_login_page()
        {
            using var host = new Host();
            var user = SignedIn(host, "oldpass-1");

            ChangePassword(true, "oldpass-1", "newpass-1", "newpass-1");

            // Success means LoginPage is on top with the LoginViewModel as its binding context,
            // the stored password has changed and no popup remains.
            Assert.True(Host.Until(() => Top is LoginPage && Top.BindingContext is Mobile.ViewModels.PageModels.LoginViewModel));
            Assert.Equal("newpass-1", user.Password);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void An_old_password_other_than_the_signed_in_ones_is_sent_as_an_update_which_needs_a_reset()
        {
            using var host = new Host();
            // The cached password "cached-other" differs from the stored "oldpass-1", so typing
            // the stored password as the old one is expected to be refused with the wrong-password
            // alert.
            var user = SignedIn(host, "cached-other");

            ChangePassword(true, "oldpass-1", "newpass-1", "newpass-1");
            Assert.True(Host.Saw("[alert] Wrong Password: The old password does not match your account"));
            Assert.Equal("oldpass-1", user.Password);

            // With a reset code stored for the user, a second attempt with the old field hidden
            // and no old password must succeed and change the stored password.
            host.Store.PasswordResets[user.UserId] = "123456";
            ChangePassword(false, null, "newpass-2", "newpass-2");
            Assert.True(Host.Until(() => Top is LoginPage));
            Assert.Equal("newpass-2", user.Password);
        }

        /// <summary>
        /// Each row pairs an input with its alert. A null in the new or the confirm field counts as
        /// a mismatch, not as a missing value. The five-character "short" in either the new or the
        /// old field gives "New Password needs to be entered".
        /// </summary>
        [Theory]
        [InlineData("oldpass-1", "newpass-1", "newpass-2", "New Password and Confirmation Password Don't Match")]
        [InlineData("oldpass-1", "short", "short", "New Password needs to be entered")]
        [InlineData("short", "newpass-1", "newpass-1", "New Password needs to be entered")]
        [InlineData("oldpass-1", null, "newpass-1", "New Password and Confirmation Password Don't Match")]
        [InlineData("oldpass-1", "newpass-1", null, "New Password and Confirmation Password Don't Match")]
        public void Password_rules_refuse_before_anything_is_sent(string oldPassword, string newPassword, string confirm, string message)
        {
            using var host = new Host();
            SignedIn(host, "oldpass-1");

            ChangePassword(true, oldPassword, newPassword, confirm);

            Assert.True(Host.Saw("[alert] Can't Update Password: " + message));
            // No request containing UpdatePassword in the Store's log shows that these checks
            // refuse the input before anything is sent.
            Assert.DoesNotContain(host.Store.Requests, r => r.Contains("UpdatePassword"));
        }

        [Fact]
        public void Signing_in_after_a_password_change_shows_the_tabs_alone()
        {
            using var host = new Host();
            SignedIn(host, "oldpass-1");
            var app = new Mobile.App();
            Application.Current = app;
            var shell = (Mobile.AppShell)(app.MainPage = new Mobile.AppShell().InitView());
            // Kept so the page reached after login can be compared with it by reference.
            var tabs = shell.CurrentPage;
            shell.Navigation.PushAsync(new ManageLinkedAccountsPage()).Wait();
            shell.Navigation.PushAsync(new ChangePasswordPage(true)).Wait();
            var change = (ChangePasswordViewModel)shell.CurrentPage.BindingContext;
            change.OldPassword = "oldpass-1";
            change.NewPassword = change.ConfirmPassword = "newpass-1";
            change.UpdatePasswordCommand.Execute(null);
            Assert.True(Host.Until(() => shell.CurrentPage is LoginPage));
            var login = (Mobile.ViewModels.PageModels.LoginViewModel)shell.CurrentPage.BindingContext;
            login.Username = "ana@example.com";
            login.Password = "newpass-1";
            // IsEmail is set because the username given is the stored email address.
            login.IsEmail = true;

            login.LoginCommand.Execute(null);

            Assert.True(Host.Until(() => shell.CurrentPage == tabs));
            Assert.Single(shell.Navigation.NavigationStack);
        }

        [Fact]
        public void Closing_change_password_lands_on_the_settings_page()
        {
            using var host = new Host();
            var page = Open(new ChangePasswordPage(), new Mobile.App());
            var close = ((StackLayout)page.Content).Children.OfType<Button>().First();

            ((IButtonController)close).SendClicked();

            Assert.True(Host.Until(() => Top is SettingsPage));
        }

        [Fact]
        public void Choosing_email_or_mobile_switches_the_field_and_clears_it()
        {
            using var host = new Host();
            var page = Open(new ForgotPasswordPage());
            var vm = (ForgotPasswordViewModel)page.BindingContext;
            // Joins the text of every descendant Label with "|", so one tuple compare checks
            // keyboard, placeholder and labels together.
            string Labels() => string.Join("|", page.Descendants().OfType<Label>().Select(l => l.Text));
            // The page starts in mobile mode, with a numeric keyboard and the mobile labels.
            Assert.Equal((Keyboard.Numeric, "Enter primary or secondary mobile, or UPN", "Registered Mobile|Username or Mobile has to match"), (vm.UsernameKeyboard, vm.PlaceHolder, Labels()));

            // A number is typed first so the switch to email can be shown to empty Username.
            vm.Username = "1012345678";
            Host.Press(page, "Use Email");
            Assert.Equal((Keyboard.Email, "Enter primary or secondary email", "Registered Email|Username or Email has to match", ""), (vm.UsernameKeyboard, vm.PlaceHolder, Labels(), vm.Username));

            Host.Press(page, "Use Mobile");
            Assert.Equal((Keyboard.Numeric, "Registered Mobile|Username or Mobile has to match"), (vm.UsernameKeyboard, Labels()));
        }

        /// <summary>
        /// One row per kind of identifier: email, mobile, the user id as UPN, the user's Guid as
        /// scanner text, and a linked account id. useEmail decides whether ChangeTypeCommand
        /// switches to email first and which channel the confirmation message names.
        /// </summary>
        [Theory]
        [InlineData("email", true)]
        [InlineData("mobile", false)]
        [InlineData("upn", false)]
        [InlineData("scanner", false)]
        [InlineData("linked", true)]
        public void Forgot_password_sends_the_reference_and_opens_the_verification_page(string kind, bool useEmail)
        {
            using var host = new Host();
            var user = SignedIn(host, "oldpass-1");
            var vm = (ForgotPasswordViewModel)Open(new ForgotPasswordPage()).BindingContext;
            // For the linked row the AccountID holds "LINKED:7" with REGEX_LINKED set and the
            // user's email, and that same id is typed as the username.
            if (kind == "linked")
                vm.AccountID = new AccountIdInfo { Id = "LINKED:7", REGEX_LINKED = true, Email = new ValueHolder { Value = user.Email } };
            if (useEmail)
                vm.ChangeTypeCommand.Execute(null);
            vm.Username = kind switch
            {
                "email" => user.Email, "mobile" => user.MobileNumber, "upn" => user.UserId.ToString(), "scanner" => user.Guid, _ => "LINKED:7",
            };

            vm.ForgotPasswordCommand.Execute(null);

            Assert.True(Host.Until(() => Top is ForgotPasswordVerificationPage));
            Assert.Equal("A verification code was sent to your " + (useEmail ? "email" : "mobile"), ((ProcessResult)Top.BindingContext).Message);
            // A reset entry for the user in the Store shows that a verification code was issued.
            Assert.True(host.Store.PasswordResets.ContainsKey(user.UserId));
            // Clears any popups the flow left open, since PopupNavigation.Instance carries over
            // into later tests.
            PopupNavigation.Instance.PopAllAsync().Wait();
        }

        [Fact]
        public void Forgot_password_with_a_number_nobody_uses_shows_the_error()
        {
            using var host = new Host();
            var vm = (ForgotPasswordViewModel)Open(new ForgotPasswordPage()).BindingContext;
            // No stored user has this number, so the "No account matches" text is expected inside
            // the recovery alert.
            vm.Username = "1099999999";

            vm.ForgotPasswordCommand.Execute(null);

            Assert.True(Host.Saw("[alert] Error while trying to recover your password!: No account matches 1099999999"));
        }

        [Fact]
        public void A_failed_forgot_password_restores_the_user_name_and_shows_the_error()
        {
            using var host = new Host();
            SignedIn(host, "oldpass-1", "ana@example.com");
            var vm = (ForgotPasswordViewModel)Open(new ForgotPasswordPage()).BindingContext;
            vm.Username = "typed";
            // ChangeTypeCommand empties Username, as the switching test shows. Getting "typed"
            // back after the failed request therefore means the page restores the value it held
            // before the switch, and ForgotPasswordPage stays on top.
            vm.ChangeTypeCommand.Execute(null);
            vm.Username = "nobody@example.com";

            vm.ForgotPasswordCommand.Execute(null);

            Assert.True(Host.Saw("[alert] Error while trying to recover your password!: No account matches nobody@example.com"));
            Assert.Equal("typed", vm.Username);
            Assert.IsType<ForgotPasswordPage>(Top);
        }
    }
}
