using Mobile.DataService;
using Mobile.Events;
using Xamarin.Forms;

namespace Mobile.Services
{
    /// <summary>
    /// Signs a stored local user back in.
    /// </summary>
    public class AuthService
    {
        /// <summary>
        /// Checks the stored user's login with the backend and, when it is known there, completes
        /// the sign-in with that user's session (Settings.CurrentUser and AccessToken) and shows the
        /// signed-in shell, as a password sign-in does.
        /// </summary>
        public async void AutoLogin(int userLoginId)
        {
            var result = await new API.User().CheckUserLogin(userLoginId);
            if (result?.Value != null)
            {
                Settings.CurrentUser = (await new LocalUserDataService().GetItemsAsync(true)).Find(u => u.UserLoginId == userLoginId);
                Settings.AccessToken = Settings.CurrentUser?.AccessToken;
                OnLoginLogoutEvent.LoginComplete();
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Application.Current.MainPage is AppShell)
                        ((AppShell)Application.Current.MainPage).SetTabView();
                    else
                        Application.Current.MainPage = new AppShell().InitView();
                });
            }
        }
    }
}
