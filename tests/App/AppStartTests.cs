/*
 * Starts Mobile.App the way the platform would: the app is made Application.Current, sent the
 * start signal, and its pending platform work is run. The tests then check where startup leads.
 * When UserDataService holds a local user, startup signs that user back in through CheckUserLogin
 * and moves MainPage to AppShell. Without one, the root is a NavigationPage whose LoginViewModel
 * drives a manual login into the tabs. When the Host is offline, no sign-in request is made.
 */
using System.Linq;
using Backend;
using Mobile;
using Mobile.DataService;
using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages.AccountPages;
using Mobile.Views;
using Mobile.Views.ViewPages;
using Project.Models.Models;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// App starting as the Start example starts it.
    /// </summary>
    public class AppStartTests
    {
        private static void StoreLocalUser(int userId)
        {
            var local = new UserDataService();
            // Init is waited on before AddNewUser so the local store exists, and both finish
            // before Start reads the stored user.
            local.Init().Wait();
            local.AddNewUser(new LocalUserDataModel { UserLoginId = userId, UserId = userId }).Wait();
        }

        private static Mobile.App Start()
        {
            var app = new Mobile.App();
            // Application.Current is set before SendStart so that startup code reading the current
            // application finds this one.
            Application.Current = app;
            app.SendStart();
            Stubs.PlatformStandIn.RunPending();
            return app;
        }

        [Fact]
        public void Start_loads_the_dashboard_with_the_stored_device_id_and_signs_the_stored_user_back_in()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser { FirstName = "Ana" });
            Mobile.App.DeviceId = "device-1";
            StoreLocalUser(user.UserId);

            var app = Start();

            Assert.NotNull(app.MainPage);
            // The dashboard URL carries App.DeviceId as a query value; device-1 gives the
            // dashboard URL followed by ?deviceId=device-1.
            Assert.True(Host.Until(() => (HomeAccountDetail.HomeWebview.Source as UrlWebViewSource)?.Url == $"{Constants.HomeDashboardURL}?deviceId=device-1"));
            Assert.True(Host.Until(() => host.Store.Requests.Contains($"GET /api/User/{user.UserId}/CheckUserLogin")));
            Assert.True(Host.Until(() => SessionGlobal.userId == user.UserId && Mobile.App.User != null && app.MainPage is AppShell));
        }

        [Fact]
        public void A_signed_in_user_reaches_every_tab_and_manages_login_methods_from_the_settings_tab()
        {
            using var host = new Host();
            host.Store.AddUser(new StoredUser { Email = "ana@x.org", Password = "oldpass-1" });
            var app = Start();
            // With no stored user, the MainPage is a NavigationPage whose root page is bound to a
            // LoginViewModel.
            var login = (LoginViewModel)((Xamarin.Forms.NavigationPage)app.MainPage).RootPage.BindingContext;
            login.Username = "ana@x.org";
            login.Password = "oldpass-1";
            login.IsEmail = true;

            login.LoginCommand.Execute(null);

            Assert.True(Host.Until(() => app.MainPage is AppShell));
            var tabs = TabStrip.Instance;
            Page Shown() => ((AppShell)app.MainPage).CurrentPage;
            Assert.Same(tabs, ((ContentPage)Shown()).Content);
            // Tapping each tab in turn must make the TabStrip show exactly that item's content.
            for (int i = 0; i < tabs.Items.Count; i++)
            {
                tabs.RaiseTabItemTapped(i);
                Assert.Same(tabs.Items[i].Content, tabs.Content);
            }
            // The settings tab nests its buttons in a StackLayout inside a ScrollView, and this
            // cast chain depends on that shape.
            var settings = (StackLayout)((ScrollView)((_View_Settings)tabs.Content).Content).Content;
            ((IButtonController)settings.Children.OfType<Button>().Single(b => b.Text == "Manage Login Methods")).SendClicked();
            Assert.True(Host.Until(() => Shown() is ManageLinkedAccountsPage));
        }

        [Fact]
        public void Start_offline_tries_no_sign_in()
        {
            using var host = new Host(online: false);
            var user = host.Store.AddUser(new StoredUser { FirstName = "Ana" });
            StoreLocalUser(user.UserId);

            Start();
            // The test checks that a request never happens, so there is no condition to wait on; a
            // fixed pause is used instead.
            System.Threading.Thread.Sleep(300);

            Assert.DoesNotContain(host.Store.Requests, r => r.Contains("CheckUserLogin"));
        }
    }
}
