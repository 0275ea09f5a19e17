using Backend;
using Mobile;
using Mobile.ViewModels.PageModels;
using Mobile.ViewModels.PageModels.Login;
using Mobile.Views.ViewPages.AccountPages;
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
        public void After_a_password_sign_in_the_password_can_be_changed()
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
            Assert.True(Host.Until(() => user.Password == "newpass-1"));
        }
    }
}
