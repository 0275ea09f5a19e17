/*
 * Checks the OnLoginLogoutEvent bus, push-token sending, app links and toast positions against a
 * running App and Host. The Buses table pairs register, unregister and raise for the login,
 * before-logout and after-logout events, so one theory covers all three. A raise returns without
 * waiting for its handlers, so results are read through Host.Until, and a handler's exception does
 * not reach the caller. Push tokens come from the MOBILE_PUSH_TOKEN environment variable or a
 * Firebase token refresh and are recorded by the Store. Each test clears whatever it set in a
 * finally block.
 */
using System;
using System.Linq;
using System.Threading;
using Backend;
using Mobile;
using Mobile.DataService;
using Mobile.Dependencies;
using Mobile.Events;
using Mobile.Views.ViewPages;
using Plugin.FirebasePushNotification;
using Project.Models.Models;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Events
{
    /// <summary>
    /// The login/logout event bus, push token paths, app links and toasts.
    /// </summary>
    public class EventsTests
    {
        private static Mobile.App NewApp()
        {
            var app = new Mobile.App();
            Application.Current = app;
            return app;
        }

        // (register, unregister, raise) for login, before-logout and after-logout.
        private static readonly (Action<EventHandler> Register, Action<EventHandler> UnRegister, Action Raise)[] Buses =
        {
            (OnLoginLogoutEvent.RegisterLoginCompleteEvent, OnLoginLogoutEvent.UnRegisterLoginCompleteEvent, OnLoginLogoutEvent.LoginComplete),
            (OnLoginLogoutEvent.RegisterBeforeLogoutEvent, OnLoginLogoutEvent.UnRegisterBeforeLogoutEvent, OnLoginLogoutEvent.BeforeLogout),
            (OnLoginLogoutEvent.RegisterAfterLogoutEvent, OnLoginLogoutEvent.UnRegisterAfterLogoutEvent, OnLoginLogoutEvent.AfterLogout),
        };

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void A_registered_handler_runs_once_per_raise_and_an_unregistered_one_no_more(int bus)
        {
            using var host = new Host();
            NewApp();
            var (register, unRegister, raise) = Buses[bus];
            int removed = 0, kept = 0;
            // Counters are incremented with Interlocked because handlers run away from the test
            // thread.
            EventHandler removedHandler = (s, e) => Interlocked.Increment(ref removed);
            EventHandler keptHandler = (s, e) => Interlocked.Increment(ref kept);
            register(removedHandler);
            register(keptHandler);

            raise();
            // The kept handler's count shows when a raise has finished, since raise itself returns
            // first.
            Assert.True(Host.Until(() => kept == 1));
            unRegister(removedHandler);
            raise();
            Assert.True(Host.Until(() => kept == 2));

            // The removed handler ran only for the first raise, so unregistering stops it while
            // the other handler keeps running.
            Assert.Equal(1, removed);
        }

        [Fact]
        public void A_raise_returns_at_once_and_a_throwing_handler_does_not_reach_the_caller()
        {
            using var host = new Host();
            NewApp();
            var gate = new ManualResetEventSlim();
            bool ran = false;
            // The handler blocks on the gate for up to 5 seconds, so a raise that ran it inline
            // would stall here.
            OnLoginLogoutEvent.RegisterBeforeLogoutEvent((s, e) => { gate.Wait(5000); ran = true; throw new InvalidOperationException(); });

            OnLoginLogoutEvent.BeforeLogout();

            // ran is still false straight after the raise, so the handler did not complete before
            // BeforeLogout returned.
            Assert.False(ran);
            gate.Set();
            Assert.True(Host.Until(() => ran));
        }

        [Fact]
        public async System.Threading.Tasks.Task Sign_in_at_start_sends_the_token()
        {
            using var host = new Host();
            // The token is set before the app starts so the startup sign-in finds it; a null
            // OldToken shows it is sent as a first token.
            Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", "tok-1");
            try
            {
                var user = host.Store.AddUser(new StoredUser { FirstName = "Ana" });
                var local = new UserDataService();
                await local.Init();
                await local.AddNewUser(new LocalUserDataModel { UserLoginId = user.UserId, UserId = user.UserId });

                NewApp().SendStart();
                Assert.True(Host.Until(() => host.Store.PushTokens.Any(t => t.Token == "tok-1" && t.OldToken == null)));
            }
            finally
            {
                // The variable is cleared in finally so later tests start with no token.
                Environment.SetEnvironmentVariable("MOBILE_PUSH_TOKEN", null);
            }
        }

        [Fact]
        public void Sign_in_without_a_push_token_sends_none()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser { FirstName = "Ana" });
            NewApp();

            // AutoLogin is called directly with no token set, and the request log confirms that
            // the sign-in happened.
            new Mobile.Services.AuthService().AutoLogin(user.UserId);
            Assert.True(Host.Until(() => host.Store.Requests.Any(r => r.Contains("CheckUserLogin"))));
            // After the sign-in request, a short pause gives any token send time to appear before
            // the test checks that none did.
            Thread.Sleep(300);

            Assert.Empty(host.Store.PushTokens);
        }

        [Fact]
        public void A_token_refresh_sends_the_new_token()
        {
            using var host = new Host();
            NewApp();
            try
            {
                CrossFirebasePushNotification.RaiseTokenRefresh("tok-new");
                Assert.True(Host.Until(() => host.Store.PushTokens.Any(t => t.Token == "tok-new")));
            }
            finally
            {
                // Raising again with null resets the token for other tests.
                CrossFirebasePushNotification.RaiseTokenRefresh(null);
            }
        }

        [Fact]
        public void An_app_link_opens_the_login_page_for_it_as_a_modal_page()
        {
            using var host = new Host();
            var app = NewApp();
            // The link lies under the API endpoint, and the modal login page must load exactly
            // that URL.
            var uri = new Uri(ApplicationSettings.APIEndpointUrl + "/link?code=7");

            app.SendOnAppLinkRequestReceived(uri);

            Assert.True(Host.Until(() => app.MainPage.Navigation.ModalStack.LastOrDefault() is BaseLoginPage));
            var page = (BaseLoginPage)app.MainPage.Navigation.ModalStack.Last();
            Assert.Equal(uri.AbsoluteUri, (((WebView)page.Content).Source as UrlWebViewSource)?.Url);
        }

        /// <summary>
        /// Keeps the last ShowMessage call so the test can read the platform position code that
        /// App.ShowToastNotification passed.
        /// </summary>
        private class RecordingToast : IToast
        {
            public (string Message, int Position, bool IsLong) Last;

            public void ShowMessage(string message, int position, bool isLongDuration) => Last = (message, position, isLongDuration);
        }

        [Theory]
        [InlineData(ToastPosition.Top, true, 1)]
        public void A_toast_position_maps_to_its_platform_code(ToastPosition position, bool isLong, int code)
        {
            Stubs.PlatformStandIn.Install();
            var toast = new RecordingToast();
            DependencyService.RegisterSingleton<IToast>(toast);
            try
            {
                Mobile.App.ShowToastNotification("Hi", position, isLong);
                // ToastPosition.Top maps to code 1 and passes the long flag through.
                Assert.Equal(("Hi", code, isLong), toast.Last);
            }
            finally
            {
                // ToastService is registered again so the recording singleton does not carry into
                // other tests.
                DependencyService.Register<IToast, ToastService>();
            }
        }
    }
}
