/*
 * Tests the settings screen's view model: its navigation commands, the busy and button state while
 * a page opens, login state driven by the login and logout events, and logout with its error codes
 * 774, 775 and 776. Open clears Mobile.App.User and installs a new Mobile.App before creating
 * SettingsPage, and SignIn seeds both the host's user store and the local SQLite user table at
 * Mobile.App.SqlitePath. Environment variables supply contact details and a Google account, and
 * Dispose clears the two contact variables after each test.
 */
using System;
using System.Linq;
using Backend;
using Mobile.DataService;
using Mobile.Events;
using Mobile.Helpers;
using Mobile.Pages;
using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.AccountPages;
using Plugin.FirebasePushNotification;
using Plugin.GoogleClient;
using Project.Models.Models;
using Stubs;
using Tests.Support;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Tests.SettingsScreen
{
    /// <summary>
    /// The settings screen.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so the contact
        /// number and email set by one test do not carry into the next.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MOBILE_CONTACT_NUMBER", null);
            Environment.SetEnvironmentVariable("MOBILE_CONTACT_EMAIL", null);
        }

        private static SettingsViewModel Open()
        {
            // User is cleared before the app is created so each test starts signed out, which the
            // login-button test relies on.
            Mobile.App.User = null;
            Application.Current = new Mobile.App();
            // The view model is the BindingContext of the page's Content, not of the page itself.
            return (SettingsViewModel)new SettingsPage().Content.BindingContext;
        }

        /// <summary>
        /// Reads the top page of Mobile.App.Navigator, which a full logout replaces with a new
        /// navigator.
        /// </summary>
        private static Page Current => Mobile.App.Navigator.CurrentPage;

        /// <summary>
        /// A user on the server with these logins, kept locally by each of them and signed in by the first.
        /// </summary>
        private static void SignIn(Host host, params string[] logins)
        {
            // One server user gets all the logins in LoginTypes; locally one row per login shares
            // its UserId, with Id stepped by 100 per index, so UserId 1 with three logins gives
            // Ids 1, 101 and 201.
            var user = host.Store.AddUser(new StoredUser { MobileNumber = "0917" });
            user.LoginTypes.AddRange(logins);
            var local = new UserDataService(Mobile.App.SqlitePath);
            local.Init().Wait();
            for (int i = 0; i < logins.Length; i++)
                local.AddNewUser(new LocalUserDataModel { Id = user.UserId + 100 * i, UserId = user.UserId, MobileNumber = "0917", LoginType = logins[i] }).Wait();
            // App.User is a fresh object rather than one of the stored rows; only its number and
            // first login type tie it to them.
            Mobile.App.User = new LocalUserDataModel { MobileNumber = "0917", LoginType = logins[0] };
        }

        [Fact]
        public void Each_command_opens_its_page_with_its_data()
        {
            using var host = new Host();
            host.Store.RequiredDocuments.Add("Valid ID");
            host.Store.TravelAdvisories.Add("Road closed");
            Environment.SetEnvironmentVariable("MOBILE_CONTACT_NUMBER", "0917");
            Environment.SetEnvironmentVariable("MOBILE_CONTACT_EMAIL", "help@example.org");
            var vm = Open();

            // LoginCommand takes the calling page's name as its parameter, and that name must
            // appear as SyncFromPageName on the opened login view model.
            vm.LoginCommand.Execute("Home");
            Assert.True(Host.Until(() => Current.BindingContext is LoginViewModel login && login.SyncFromPageName == "Home" && vm.AreButtonsEnabled));
            // Each command must push its own page type; the pages accumulate on the navigator's
            // stack, which the Single lookups below depend on.
            foreach (var (command, page) in new (Command, Type)[]
            {
                (vm.UploadRequiredDocumentCommand, typeof(UploadRequiredDocuments)),
                (vm.FacilityPOIsCommand, typeof(FacilityPOIsPage)), (vm.GotoLakbayCommand, typeof(LakbayPage)),
                (vm.GotoAboutUsCommand, typeof(AboutUsPage)), (vm.GotoContactUsCommand, typeof(ContactUsView)),
                (vm.GotoTermsCommand, typeof(TermsAndConditionPage)), (vm.GotoPrivacyCommand, typeof(PrivacyPolicyPage)),
                (vm.GotoDirectoryCommand, typeof(OfficialDirectoryPage)), (vm.GotoTourGuideCommand, typeof(FindAGuidePage)),
                (vm.GotoDRRMOCommand, typeof(DRRMOPage)), (vm.GotoTravelAdvisoryCommand, typeof(TravelAdvisoryPage)),
                (vm.GoPlaceHistoryCommand, typeof(VisitPage)), (vm.MyReviewsCommand, typeof(MyPostsListPage)),
                (vm.ManageLoginMethodsCommand, typeof(ManageLinkedAccountsPage)),
            })
            {
                command.Execute(null);
                // page.Name is the failure message, so a failing entry names the page it was
                // waiting for.
                Assert.True(Host.Until(() => Current.GetType() == page && vm.AreButtonsEnabled && !vm.IsBusy), page.Name);
            }
            // The advisory and document lists are read from the view models of the pushed pages,
            // showing they were loaded from host.Store.
            var advisories = (TravelAdvisoryViewModel)Mobile.App.Navigator.Navigation.NavigationStack.Single(p => p is TravelAdvisoryPage).BindingContext;
            Assert.Equal(new[] { "Road closed" }, advisories.Advisories);
            Assert.False(advisories.IsRefreshing);
            var documents = (UploadRequiredDocumentsViewModel)Mobile.App.Navigator.Navigation.NavigationStack.Single(p => p is UploadRequiredDocuments).BindingContext;
            Assert.Equal(new[] { "Valid ID" }, documents.Documents);

            // The contact commands open tel: and mailto: addresses built from the
            // MOBILE_CONTACT_NUMBER and MOBILE_CONTACT_EMAIL values set above.
            vm.CallPhoneCommand.Execute(null);
            vm.SendEmailCommand.Execute(null);
            Assert.Contains("[open] tel:0917", PlatformStandIn.Shown);
            Assert.Contains("[open] mailto:help@example.org", PlatformStandIn.Shown);
        }

        [Fact]
        public void Opening_a_page_turns_the_buttons_off_and_shows_its_text_until_it_is_pushed()
        {
            using var host = new Host();
            var vm = Open();

            vm.GotoAboutUsCommand.Execute(null);

            // Checked right after Execute, before the push finishes: the buttons are off, IsBusy
            // is on and OpenPageText names the target, here Opening About Us...
            Assert.False(vm.AreButtonsEnabled);
            Assert.True(vm.IsBusy);
            Assert.Equal("Opening About Us...", vm.OpenPageText);
            Assert.True(Host.Until(() => Current is AboutUsPage && vm.AreButtonsEnabled && !vm.IsBusy));
        }

        [Fact]
        public void The_login_button_follows_the_login_and_logout_events()
        {
            using var host = new Host();
            var vm = Open();
            // Open cleared App.User, so the login button starts visible.
            Assert.True(vm.ShowLoginButton);

            OnLoginLogoutEvent.LoginComplete();
            Assert.True(Host.Until(() => vm.IsLoggedIn && !vm.ShowLoginButton));
            OnLoginLogoutEvent.AfterLogout();
            Assert.True(Host.Until(() => vm.ShowLoginButton));
            // NotifyLogin(true) changes the state at once, with no wait, unlike the two events
            // above.
            vm.NotifyLogin(true);
            Assert.False(vm.ShowLoginButton);
        }

        [Fact]
        public void Logout_signs_out_each_login_logs_the_device_out_and_roots_the_navigator_at_the_login_page()
        {
            using var host = new Host();
            var vm = Open();
            // Three login types are seeded so logout has to sign out each of them; the Google
            // client is logged in from MOBILE_GOOGLE_ACCOUNT, which is cleared again right after.
            SignIn(host, "email", "facebook", "google");
            Environment.SetEnvironmentVariable("MOBILE_GOOGLE_ACCOUNT", "g1;Ana Cruz;ana@example.org;");
            CrossGoogleClient.Current.Login();
            Environment.SetEnvironmentVariable("MOBILE_GOOGLE_ACCOUNT", null);
            SecureStorage.SetAsync(StorageKeys.User, "{}").Wait();
            Mobile.App.DeviceId = "uuid-1";
            CrossFirebasePushNotification.Topics.Add(StorageKeys.TopicFreedomWall);
            // The old navigator is kept so the wait below can tell that logout created a new one.
            var oldNavigator = Mobile.App.Navigator;

            vm.LogoutCommand.Execute(null);

            Assert.True(Host.Until(() => Mobile.App.Navigator != oldNavigator));
            Assert.Null(Mobile.App.User);
            Assert.IsType<LoginPage>(Mobile.App.Navigator.RootPage);
            Assert.Same(Mobile.App.Navigator, Application.Current.MainPage);
            // A full logout reports the device id to the server, drops the freedom wall topic,
            // signs out of Google, sets the stored user to an empty string and empties the local
            // user table.
            Assert.Equal(new[] { "uuid-1" }, host.Store.LoggedOutDevices);
            Assert.DoesNotContain(StorageKeys.TopicFreedomWall, CrossFirebasePushNotification.Topics);
            Assert.False(CrossGoogleClient.Current.IsLoggedIn);
            Assert.Equal("", SecureStorage.GetAsync(StorageKeys.User).Result);
            Assert.Empty(new UserDataService(Mobile.App.SqlitePath).GetUsers().Result);
            Assert.DoesNotContain(PlatformStandIn.Shown, s => s.Contains("Error #"));
        }

        [Fact]
        public void Logout_without_a_user_shows_error_776()
        {
            using var host = new Host();
            // SignIn is not called, so App.User is null and logout must fail with 776 before any
            // request reaches the server.
            Open().LogoutCommand.Execute(null);

            Assert.True(Host.Saw("[alert] Error #776: Cannot logout user, no user is logged in."));
            Assert.Empty(host.Store.Requests);
        }

        [Theory]
        [InlineData("apple", false)]
        [InlineData("email", true)]
        public void Logout_with_no_recognised_login_or_a_refused_delete_shows_error_775_and_keeps_the_user(string login, bool refuseDelete)
        {
            using var host = new Host();
            var vm = Open();
            SignIn(host, login);
            if (refuseDelete)
                new SQLite.SQLiteAsyncConnection(Mobile.App.SqlitePath).ExecuteAsync("CREATE TRIGGER refuse BEFORE DELETE ON LocalUserDataModel BEGIN SELECT RAISE(ABORT, 'refused'); END").Wait();

            vm.LogoutCommand.Execute(null);

            Assert.True(Host.Saw("[alert] Error #775: Cannot logout user"));
            // Shown[^2] is the second-to-last entry: the progress indicator is hidden just before
            // the alert is recorded.
            Assert.Equal("[progress] hidden", PlatformStandIn.Shown[^2]);
            Assert.NotNull(Mobile.App.User);
            Assert.Empty(host.Store.LoggedOutDevices);
        }

        [Fact]
        public void Logout_offline_signs_out_locally_then_shows_error_774()
        {
            // Offline, the local rows are still removed, but no device logout reaches the server
            // and App.User stays set before error 774 is shown.
            using var host = new Host(online: false);
            var vm = Open();
            SignIn(host, "email");

            vm.LogoutCommand.Execute(null);

            Assert.True(Host.Saw("[alert] Error #774: Cannot perform action, no internet connection."));
            Assert.Equal("[progress] hidden", PlatformStandIn.Shown[^2]);
            Assert.Empty(new UserDataService(Mobile.App.SqlitePath).GetUsers().Result);
            Assert.Empty(host.Store.LoggedOutDevices);
            Assert.NotNull(Mobile.App.User);
        }
    }
}
