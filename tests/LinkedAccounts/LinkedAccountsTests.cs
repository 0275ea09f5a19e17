/*
 * Covers linked sign-in accounts from the server records, through LinkedAccountsViewModel and its
 * per-kind LinkedAccountModel rows, to the pages that list, add and verify them. SignedIn installs
 * a bare Application with an InAppNavigator and clears popups. It then seeds a user with two
 * emails, a mobile number and the given links, and makes that user current. Facebook and Google
 * sign-ins are driven by MOBILE_FACEBOOK_ACCOUNT and MOBILE_GOOGLE_ACCOUNT, which Account sets and
 * clears. Results are checked against the Store, SessionGlobal._User and the recorded toasts and
 * alerts.
 */
using System;
using System.Linq;
using Backend;
using Mobile;
using Mobile.Enums;
using Mobile.PopupViews;
using Mobile.Services;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Mobile.Views.ViewPages.AccountPages;
using Plugin.FacebookClient;
using Project.Models.Enums;
using Project.Models.Models;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Tests.LinkedAccounts
{
    /// <summary>The linked accounts: the list, its rows, adding and verifying.</summary>
    public class LinkedAccountsTests
    {
        private static StoredUser SignedIn(Host host, params StoredLinkedAccount[] links)
        {
            // Navigator is assigned inside the initializer, so pages pushed through it and through
            // Application.Current.MainPage.Navigation share one stack.
            Application.Current = new Application { MainPage = Mobile.App.Navigator = new InAppNavigator(new ContentPage(), null) };
            // Popups left by an earlier test are popped so PopupStack assertions start empty.
            PopupNavigation.Instance.PopAllAsync().Wait();
            var user = host.Store.AddUser(new StoredUser { Email = "ana@x.io", EmailSecondary = "ana2@x.io", MobileNumber = "1012345678" });
            user.LinkedAccounts.AddRange(links);
            Mobile.DataService.Settings.CurrentUser = new LocalUserDataModel { UserId = user.UserId };
            return user;
        }

        /// <summary>
        /// Kind names are given as stored strings in mixed case, such as "Facebook" and "EMAIL",
        /// and the rows must still match them to their kind.
        /// </summary>
        private static StoredLinkedAccount Link(string type, string id, bool verified = true) =>
            new StoredLinkedAccount { AccountType = type, account_id = id, LinkNameOrEmail = id, LinkValue = id, IsVerified = verified };

        private static LinkedAccountsViewModel Rows()
        {
            var vm = new LinkedAccountsViewModel();
            // Refreshing before returning means the rows already reflect the server list when the
            // test receives the view model.
            vm.RefreshAccounts().Wait();
            return vm;
        }

        private static void Appear(Page page) => ((IPageController)page).SendAppearing();

        private static void Account(string facebook, string google = null)
        {
            Environment.SetEnvironmentVariable("MOBILE_FACEBOOK_ACCOUNT", facebook);
            // Passing null clears the variable, which leaves no simulated sign-in account.
            Environment.SetEnvironmentVariable("MOBILE_GOOGLE_ACCOUNT", google);
        }

        private static INavigation Nav => Application.Current.MainPage.Navigation;

        [Fact]
        public void List_has_a_row_per_kind_refreshes_on_appearing_and_keeps_the_old_list_on_failure()
        {
            using var host = new Host();
            SignedIn(host, Link("EMAIL", "b@x.io", false), Link("Facebook", "fb-1"));
            var page = new ManageLinkedAccountsPage();
            var vm = (LinkedAccountsViewModel)page.BindingContext;

            Appear(page);
            // The first appearing loads two records into the list, one email and one Facebook.
            Assert.True(Host.Until(() => vm.LinkedAccountsItemsCollection?.Count == 2));
            // UserId -1 matches no user, so the next refresh fails; the count of 2 afterwards
            // shows that a failed refresh keeps the previous list.
            Mobile.DataService.Settings.CurrentUser.UserId = -1;
            Appear(new ManageLinkedAccountsPage { BindingContext = vm });
            // Counting requests confirms that the refresh with the bad id was sent before the list
            // is checked.
            Assert.True(Host.Until(() => host.Store.Requests.Count(r => r.Contains("GetUserLinkedAccounts")) == 4));
            Assert.Equal(2, vm.LinkedAccountsItemsCollection.Count);
            Mobile.DataService.Settings.CurrentUser.UserId = host.Store.Users.Keys.Single();

            vm = Rows();
            // A row is linked only for kinds that have a record. Email and Facebook are linked
            // while mobile, Google and Apple are not, so an unverified email still counts as
            // linked.
            Assert.Equal(new[] { true, false, true, false, false }, new[] { vm.Email, vm.Mobile, vm.Facebook, vm.Google, vm.Apple }.Select(r => r.IsLinked));
            // Refreshing also copies each kind's record onto SessionGlobal._User.
            Assert.Equal("fb-1", SessionGlobal._User.FACEBOOK.account_id);
            Assert.Single(vm._LinkedAccounts.EmailAccounts);

            var link = new LinkAccountPage(vm.Email);
            Nav.PushAsync(link).Wait();
            Account("fb-9;Ann;ann@fb.io;");
            // A Facebook login while LinkAccountPage is open, followed by its appearing, gives the
            // email row a second account.
            CrossFacebookClient.Current.LoginAsync().Wait();
            Account(null);
            Appear(link);
            Assert.True(Host.Until(() => vm.Email.LinkedAccounts?.Count == 2));
            ((IPageController)link).SendDisappearing();
            Assert.True(Host.Until(() => link.BindingContext == null));
            Assert.False(CrossFacebookClient.Current.IsLoggedIn);

            // CanChangePassword follows the stored preference.
            Preferences.Set("CanChangePassword", true);
            Assert.True(vm.CanChangePassword);
            vm.ToChangePasswordPageCommand.Execute(null);
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ChangePasswordPage));
        }

        [Fact]
        public void A_row_follows_its_record_and_links_facebook_and_google_once()
        {
            using var host = new Host();
            var user = SignedIn(host, Link("EMAIL", "b@x.io", false), Link("APPLE", "ap-1"));
            var vm = Rows();

            (string, string, string, string, bool, double) Row(LinkedAccountModel r) => (r.Description, r.Text, r.LinkButtonText, r.LinkedButtonColor, r.ShowVerifyButton, r.DisplayTextHeight.Value);
            // Linked rows read "Unlink Account" in #E91E63, and unlinked rows read "Link Account"
            // in #37B34A. Only the unverified email shows Verify, and DisplayTextHeight is 1 for
            // the email row and 2 for the others checked.
            Assert.Equal(("EMAIL", "b@x.io", "Unlink Account", "#E91E63", true, 1.0), Row(vm.Email));
            Assert.Equal(("APPLE", "ap-1", "Unlink Account", "#E91E63", false, 2.0), Row(vm.Apple));
            Assert.Equal(("FACEBOOK", null, "Link Account", "#37B34A", false, 2.0), Row(vm.Facebook));

            // The assertions show each value's first field becoming the account_id (fb-9, g-9) and
            // the email becoming the row text.
            Account("fb-9;Ann Lee;ann@fb.io;", "g-9;Ann Lee;ann@g.io;");
            vm.Facebook.LinkCommand.Execute(null);
            Assert.True(Host.Until(() => vm.Facebook.IsLinked));
            vm.Google.LinkCommand.Execute(null);
            // Four links exist once both are added: the two seeded ones plus Facebook and Google.
            Assert.True(Host.Until(() => vm.Google.IsLinked && user.LinkedAccounts.Count == 4));
            Account(null);
            Assert.Equal("ann@fb.io", vm.Facebook.Text);
            Assert.Equal(new[] { "APPLE ap-1", "EMAIL b@x.io", "FACEBOOK fb-9", "GOOGLE g-9" }, user.LinkedAccounts.Select(a => a.AccountType + " " + a.account_id).OrderBy(s => s));
            // Exactly two AddLinkedAccount requests show that each link command sends once.
            Assert.Equal(2, host.Store.Requests.Count(r => r.Contains("LinkedAccounts/AddLinkedAccount")));
        }

        [Fact]
        public void Unlink_clears_user_row_and_email_only_when_the_server_removed_it()
        {
            using var host = new Host();
            var user = SignedIn(host, Link("EMAIL", "b@x.io"));
            var vm = Rows();
            // Two view models load the same record: kept is used while the server no longer has
            // the email, and vm is used after it is restored.
            var kept = Rows();
            // Clearing the server list before unlinking leaves the server nothing to remove.
            user.LinkedAccounts.Clear();

            kept.Email.LinkCommand.Execute(null);
            // The unlinked toast still appears, but the row, the email list and the session record
            // stay because the server removed nothing.
            Assert.True(Host.Until(() => PlatformStandIn.Shown.Any(l => l.StartsWith("[toast] EMAIL account unlinked"))));
            Assert.True(kept.Email.IsLinked);
            Assert.Single(kept._LinkedAccounts.EmailAccounts);
            Assert.NotNull(SessionGlobal._User.EMAIL);

            // With the record back, unlinking through vm removes it on the server and clears the
            // row, the email list and SessionGlobal._User.EMAIL.
            user.LinkedAccounts.Add(Link("EMAIL", "b@x.io"));
            vm.Email.LinkCommand.Execute(null);
            Assert.True(Host.Until(() => !vm.Email.IsLinked && user.LinkedAccounts.Count == 0));
            Assert.True(Host.Until(() => vm._LinkedAccounts.EmailAccounts.Count == 0));
            Assert.Null(SessionGlobal._User.EMAIL);
        }

        [Theory]
        [InlineData("EMAIL", " ", "Incorrect Format: EMAIL connot be empty or incorrect")]
        [InlineData("Phone", "10-12", "Incorrect Format: Phone connot be empty or incorrect")]
        [InlineData("EMAIL", "ana2@x.io", ": This Email Address's already entered by user")]
        [InlineData("Phone", "1012345678", ": This Mobile Number's already entered by user")]
        [InlineData("EMAIL", "b@x.io", "Account Exists: You've already have this account linked")]
        [InlineData("EMAIL", "unknown-user", ": User not found")]
        public void Adding_is_refused_with_its_message(string type, string value, string alert)
        {
            using var host = new Host();
            SignedIn(host, Link("EMAIL", "b@x.io"));
            if (value == "unknown-user")
                LoggedInUserFeature.LoggedUserProfile.UPN.UserCode = "0";
            var row = new LinkedAccountModel { Type = type.ToAccountType(), LinkValue = value };

            new AddLinkedAccountViewModel { LinkedAccountModel = row }.SaveCommand.Execute(null);

            Assert.True(Host.Saw("[alert] " + alert));
            // Each refused value stays in the entry, except a duplicate of an already linked
            // account, which is cleared to "".
            Assert.Equal(value == "b@x.io" ? "" : value, row.LinkValue);
        }

        [Fact]
        public void From_settings_an_email_is_added_and_verified_by_the_code_sent_to_it()
        {
            using var host = new Host();
            var user = SignedIn(host);
            // The navigator builds the list page together with its view model.
            Mobile.App.Navigator.PushAsync<ManageLinkedAccountsPage, LinkedAccountsViewModel>();
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ManageLinkedAccountsPage));
            var page = Nav.NavigationStack.Last();
            // The page's first Entry takes the address to add.
            page.Descendants().OfType<Entry>().First().Text = "new@x.io";
            Host.Press(page, "Add");

            // After Add, a new ManageLinkedAccountsPage with a loaded list replaces the old one,
            // and a popup reports where the code was sent.
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ManageLinkedAccountsPage p && p != page && ((LinkedAccountsViewModel)p.BindingContext).LinkedAccountsItemsCollection != null));
            Assert.Equal("A verification code was sent to new@x.io", PopupNavigation.Instance.PopupStack.Last().Title);
            Host.Press(page = Nav.NavigationStack.Last(), "Verify");
            // Verify opens the Verification page modally.
            Assert.True(Host.Until(() => Nav.ModalStack.LastOrDefault() is Verification));
            var popup = Nav.ModalStack.Last();
            var entry = popup.Descendants().OfType<Entry>().Single();
            Assert.Contains("Email Verfification", popup.Descendants().OfType<Label>().Select(l => l.Text));

            // A wrong code keeps the modal open with an error label, while the right code, read
            // from LinkCodes keyed by user id and address, completes verification.
            entry.Text = "000000";
            Host.Press(popup, "Verify");
            Assert.True(Host.Until(() => popup.Descendants().OfType<Label>().Any(l => l.Text == "Incorrect verification code")));
            entry.Text = host.Store.LinkCodes[user.UserId + "/new@x.io"];
            Host.Press(popup, "Verify");

            // On success the modal closes and the row no longer shows a visible Verify button.
            Assert.True(Host.Until(() => Nav.ModalStack.Count == 0 && !page.Descendants().OfType<Button>().Any(b => b.Text == "Verify" && b.IsVisible)));
            Assert.True(Host.Saw("[toast] Account verified! (position 3, short)"));
            Assert.True(user.LinkedAccounts.Single().IsVerified);
            Assert.True(Host.Until(() => (page.BindingContext as LinkedAccountsViewModel)?.LinkedAccountsItemsCollection?.Count == 1));
            var vm = (LinkedAccountsViewModel)page.BindingContext;
            // The row's dto must be the same object held in the email list, so the two cannot
            // drift apart.
            Assert.Same(vm.Email.dto, vm._LinkedAccounts.EmailAccounts.Single());
            Host.Press(page, "Change Password");
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ChangePasswordPage));
        }

        [Fact]
        public void Back_from_change_password_shows_the_rows_again()
        {
            using var host = new Host();
            SignedIn(host, Link("Facebook", "fb-1"));
            Mobile.App.Navigator.PushAsync<ManageLinkedAccountsPage, LinkedAccountsViewModel>();
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ManageLinkedAccountsPage));
            var page = Nav.NavigationStack.Last();
            ((LinkedAccountsViewModel)page.BindingContext).ToChangePasswordPageCommand.Execute(null);
            Assert.True(Host.Until(() => Nav.NavigationStack.Last() is ChangePasswordPage));

            // Popping ChangePasswordPage returns to the list page, whose rows must show again from
            // a loaded collection.
            Nav.PopAsync().Wait();

            Assert.True(Host.Until(() => (page.BindingContext as LinkedAccountsViewModel)?.LinkedAccountsItemsCollection?.Count == 1));
        }
    }
}
