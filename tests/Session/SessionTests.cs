using System.Linq;
using Backend;
using Mobile;
using Mobile.DataService;
using Mobile.ViewModels.PageModels;
using Mobile.ViewModels.PageModels.Login;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.AccountPages;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Session
{
    /// <summary>
    /// The session a sign-in starts is the one the other screens read.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void After_a_password_sign_in_change_password_and_logout_work()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser { Email = "ana@x.org", MobileNumber = "0917", Password = "oldpass-1" });
            Mobile.App.User = null;
            var app = new Mobile.App();
            Application.Current = app;
            var login = (LoginViewModel)((Xamarin.Forms.NavigationPage)app.MainPage).RootPage.BindingContext;
            login.Username = "ana@x.org";
            login.Password = "oldpass-1";
            login.IsEmail = true;
            login.LoginCommand.Execute(null);
            Assert.True(Host.Until(() => app.MainPage is AppShell));

            app.MainPage = new Xamarin.Forms.NavigationPage(new ContentPage());
            var page = new ChangePasswordPage(true);
            app.MainPage.Navigation.PushAsync(page).Wait();
            var change = (ChangePasswordViewModel)page.BindingContext;
            change.OldPassword = "oldpass-1";
            change.NewPassword = change.ConfirmPassword = "newpass-1";
            change.UpdatePasswordCommand.Execute(null);
            Assert.True(Host.Until(() => app.MainPage.Navigation.NavigationStack.Last() is LoginPage));
            Assert.Equal("newpass-1", user.Password);

            var settings = (SettingsViewModel)new SettingsPage().BindingContext;
            var navigator = Mobile.App.Navigator;
            Assert.True(settings.IsLoggedIn);
            settings.LogoutCommand.Execute(null);
            Assert.True(Host.Until(() => Mobile.App.Navigator != navigator));
            Assert.Null(Mobile.App.User);
            Assert.Empty(new UserDataService().GetUsers().Result);
            Assert.Contains($"GET /api/FreedomWall/{user.UserId}/GetMyLogins", host.Store.Requests);
            Assert.DoesNotContain(PlatformStandIn.Shown, s => s.Contains("Error #"));
        }
    }
}
