/*
 * Checks how the app's web views route portal addresses and action strings. Start creates a Host,
 * sets a fixed device id, starts Mobile.App and waits for the home web view to load the dashboard
 * with that id, so each test begins from a loaded home page. Route loads a fresh HybridWebView
 * through BaseViewPages.LoadWebviewURL with two callbacks that set flags, invokes an action string
 * and pumps the main thread, so a test can see which callbacks ran. Results are read from the
 * modal stack, the URLs of web view sources, the Store's request log and PlatformStandIn.Shown,
 * where alerts and opened links are recorded as "[alert]" and "[open]" entries.
 */
using System;
using System.Linq;
using Mobile;
using Mobile.CustomRenderers;
using Mobile.Helpers.Renderers;
using Mobile.Views;
using Mobile.Views.ViewPages;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;
using ZXing.Net.Mobile.Forms;
using Client = Mobile.Services.Client.Client;

namespace Tests.Portal
{
    /// <summary>The portal's web views: routing, login and register, the web pages.</summary>
    public class PortalTests
    {
        static string Home => Constants.ExternalAppHomeURL;

        static Host Start(bool online = true)
        {
            // online is passed to Host; the offline search test uses false to reach the
            // no-connection alert.
            var host = new Host(online);
            // DeviceId is static and is set before the App is built, so every expected URL below
            // carries deviceId=dev-1.
            Mobile.App.DeviceId = "dev-1";
            var app = new Mobile.App();
            Application.Current = app;
            app.SendStart();
            // The result of this wait is not asserted; if the dashboard never loads, the test's
            // own checks fail later.
            Host.Until(() => UrlOf(HomeAccountDetail.HomeWebview) == Constants.HomeDashboardURL + "?deviceId=dev-1");
            return host;
        }

        /// <summary>
        /// Gives null for a view with no source or with a source that is not a URL.
        /// </summary>
        static string UrlOf(WebView view) => (view.Source as UrlWebViewSource)?.Url;

        /// <summary>
        /// LastOrDefault gives null when no modal is open, which the no-update test compares
        /// against.
        /// </summary>
        static Page TopModal() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();

        // Runs main-thread work for a fifth of a second, for what must not happen.
        static void Pump()
        {
            // Pending work is drained between short sleeps, so work queued by earlier work or by
            // background tasks also gets to run.
            for (int i = 0; i < 20; i++)
            {
                PlatformStandIn.RunPending();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Raises Clicked the way the platform would, without a renderer.
        /// </summary>
        static void Click(Button button) => ((IButtonController)button).SendClicked();

        // Routes data from a fresh web view; tells whether the back and follow-up actions ran.
        static (bool back, bool followUp) Route(string data)
        {
            bool back = false, followUp = false;
            var view = new HybridWebView();
            // The view is loaded at the dashboard address first, and the two callbacks only set
            // local flags that the tuple returns.
            BaseViewPages.LoadWebviewURL(view, Home + "/dashboard", true, () => back = true, () => followUp = true);
            view.InvokeAction(data);
            // Pumping lets any navigation that the action queued take place before the flags and
            // pages are checked.
            Pump();
            return (back, followUp);
        }

        [Fact]
        public void Home_web_view_opens_a_profile_link_as_a_modal_with_the_device()
        {
            using var host = Start();

            // A profile link from the home web view must open ProfileViewer modally, with deviceId
            // and isFcmApp=True added after the existing id parameter.
            HomeAccountDetail.HomeWebview.InvokeAction(Home + "/profile/view?id=7");

            Assert.True(Host.Until(() => TopModal() is ProfileViewer));
            Assert.Equal(Home + "/profile/view?id=7&deviceId=dev-1&isFcmApp=True", UrlOf((WebView)((ContentPage)TopModal()).Content));
        }

        [Theory]
        [InlineData("/notifications?id=1", typeof(Notification))]
        [InlineData("/messages", typeof(Messages))]
        [InlineData("/board/forward?id=2", typeof(BoardForwardPage))]
        [InlineData("form/print/pdf/3?x=1", null)]
        public void Portal_links_open_their_page_then_run_the_follow_up(string path, Type page)
        {
            using var host = Start();
            // Rows that name a page use the portal home address. The null row is a path under the
            // client's base URL and is expected to be opened outside the app as an "[open]" entry.
            // In every row only the follow-up action runs.
            string data = page != null ? Home + path : Client.BaseUrl + "/" + path;

            var (back, followUp) = Route(data);

            Assert.True(followUp && !back);
            if (page != null)
                Assert.IsType(page, TopModal());
            else
                Assert.Contains("[open] " + data, PlatformStandIn.Shown);
        }

        [Fact]
        public void A_task_link_loads_the_task_page_and_selects_tab_2()
        {
            using var host = Start();
            // The tab NavigationPage is created first so the route has a tab view to switch. The
            // task URL must load unchanged into the TaskDetail singleton, which becomes that tab
            // view's content.
            var tabs = new Mobile.Views.ViewPages.NavigationPage();

            var (_, followUp) = Route(Home + "/tasks/view?id=5");

            Assert.Equal(Home + "/tasks/view?id=5", UrlOf((WebView)TaskDetail.Instance.Content));
            Assert.Same(TaskDetail.Instance, ((Syncfusion.XForms.TabView.SfTabView)tabs.Content).Content);
            Assert.True(followUp);
        }

        /// <summary>
        /// success_msg, success_msgtype and failure_msg pairs are removed, and at most three of the
        /// remaining parameters are kept. For example, a=1&amp;b=2&amp;c=3&amp;d=4 keeps
        /// a=1&amp;b=2&amp;c=3. The last row removes three of five pairs and keeps a=1&amp;b=2. The
        /// result is loaded into both the home and the dashboard web views.
        /// </summary>
        [Theory]
        [InlineData("a=1&b=2", "a=1&b=2")]
        [InlineData("a=1&b=2&c=3&d=4", "a=1&b=2&c=3")]
        [InlineData("success_msg=Saved&a=1&b=2", "a=1&b=2")]
        [InlineData("failure_msg=x&a=1", "a=1")]
        [InlineData("success_msg=Saved&a=1&success_msgtype=ok&b=2&failure_msg=x", "a=1&b=2")]
        public void Other_portal_links_drop_status_messages_and_send_home_and_dashboard_to_the_rest(string query, string kept)
        {
            using var host = Start();
            string expected = Home + "/page?" + kept;

            var (_, followUp) = Route(Home + "/page?" + query);

            Assert.True(Host.Until(() => UrlOf(HomeAccountDetail.HomeWebview) == expected && UrlOf(HomeDashboard.Instance.webView) == expected));
            Assert.True(followUp);
        }

        [Fact]
        public void A_portal_link_without_parameters_loads_as_it_is()
        {
            using var host = Start();
            // With no query string, the link is loaded into both web views exactly as given.
            string link = Home + "/home/about";

            var (_, followUp) = Route(link);

            Assert.True(Host.Until(() => UrlOf(HomeAccountDetail.HomeWebview) == link && UrlOf(HomeDashboard.Instance.webView) == link));
            Assert.True(followUp);
        }

        [Theory]
        [InlineData("APP_VERSION_UPDATE_OPTIONAL", "[alert] Update available")]
        [InlineData("APP_VERSION_UPDATE_MANDATORY", "[alert] Update required")]
        public void A_version_update_runs_the_back_action_and_offers_the_store(string data, string alert)
        {
            using var host = Start();

            var (back, followUp) = Route(data);

            Assert.True(back && followUp);
            Assert.True(Host.Saw("[open] app store"));
            Assert.Contains(PlatformStandIn.Shown, l => l.StartsWith(alert));
        }

        [Theory]
        [InlineData("APP_NO_VERSION_UPDATE", typeof(HomeAccountDetail))]
        [InlineData("https://elsewhere.example/page", null)]
        public void No_update_and_unknown_messages_return_before_the_follow_up(string data, Type page)
        {
            using var host = Start();

            var (back, followUp) = Route(data);

            Assert.False(back || followUp);
            Assert.Equal(page, TopModal()?.GetType());
        }

        [Fact]
        public void Login_and_register_addresses_open_app_pages_replacing_one_on_top()
        {
            using var host = Start();
            string login = Home + "/account/login?returnUrl=x";

            // Script navigation of the home web view to the login address must open LoginViewPage.
            // Repeating it must leave a single modal, whose URL gains deviceId and isFcmApp=True
            // after the existing returnUrl.
            HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{login}'");
            Assert.True(Host.Until(() => TopModal() is LoginViewPage));
            HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{login}'");
            // Pump is used here instead of Until, because the check is that no second modal
            // appears.
            Pump();

            var modals = Application.Current.MainPage.Navigation.ModalStack;
            Assert.Single(modals);
            Assert.Equal(login + "&deviceId=dev-1&isFcmApp=True", UrlOf((WebView)((ContentPage)modals[0]).Content));

            // Without a query string the added parameters begin with "?". Register then opens
            // RegistrationViewPage as a second modal.
            HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{Home}/account/login'");
            Assert.True(Host.Until(() => UrlOf((WebView)((ContentPage)TopModal()).Content) == Home + "/account/login?deviceId=dev-1&isFcmApp=True"));
            HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{Home}/account/register'");
            Assert.True(Host.Until(() => TopModal() is RegistrationViewPage));
            Assert.Equal(2, Application.Current.MainPage.Navigation.ModalStack.Count);
        }

        [Fact]
        public void SinglePage_shows_the_decoded_address_through_the_login_url()
        {
            using var host = Start();
            string url = Client.BaseUrl + "/web/app/Main/PlaceSearch?a=1&b=2";

            // The address and title are passed with &amp; entities, and the page must decode both.
            // It must load the address through Client.GetWebLoginUrl and hide the back button.
            var page = new SinglePage(url.Replace("&", "&amp;"), "Places &amp; more");
            var view = page.FindByName<CustomWebView>("_customWebView");

            Assert.Equal(Client.GetWebLoginUrl(url), UrlOf(view));
            Assert.Equal("Places & more", page.FindByName<Label>("LabelTitle").Text);
            Assert.True(Host.Until(() => !page.FindByName<Button>("Button_Back").IsVisible));
            // Clicking the third child of the title bar must lead to a second GET of the decoded
            // address in the Store's log. A page built without a title hides its title bar.
            Click((Button)page.FindByName<StackLayout>("StackLayoutTitle").Children[2]);
            Assert.True(Host.Until(() => host.Store.Requests.Count(r => r == "GET /web/app/Main/PlaceSearch?a=1&b=2") == 2));
            Assert.False(new SinglePage(url).FindByName<StackLayout>("StackLayoutTitle").IsVisible);
        }

        [Fact]
        public void Search_results_turn_a_qrscanner_callback_into_a_scan()
        {
            using var host = Start();
            var popup = new _PopUp_SearchResults(Client.BaseUrl + "/web/app/search", "");
            PopupNavigation.Instance.PushAsync(popup);

            // A callback:qrscanner address from the popup's web view must open the ZXing scanner
            // page as a modal.
            popup.FindByName<CustomWebView>("_customWebView").EvaluateJavaScriptAsync("window.location='callback:qrscanner?callbackParams=abc'");

            Assert.True(Host.Until(() => TopModal() is ZXingScannerPage));
        }

        [Fact]
        public void Search_results_offline_alert_and_close_every_popup_after_the_parent_action()
        {
            using var host = Start(online: false);
            bool parent = false;
            // A plain popup is pushed first, to show that every popup is closed and not only the
            // search one.
            PopupNavigation.Instance.PushAsync(new Rg.Plugins.Popup.Pages.PopupPage());

            // Offline, pushing the search popup must run the parent action, empty the popup stack
            // and show the no-connection alert.
            PopupNavigation.Instance.PushAsync(new _PopUp_SearchResults(Client.BaseUrl + "/web/app/search", "Results", () => parent = true));

            Assert.True(Host.Until(() => PopupNavigation.Instance.PopupStack.Count == 0));
            Assert.True(parent);
            Assert.Contains("[alert] : No internet connection!!", PlatformStandIn.Shown);
        }

        [Fact]
        public void Search_views_load_their_portal_page_for_the_last_query_of_three_or_more_characters()
        {
            using var host = Start();
            // For each search view, the Store's listing for its page holds a name that matches the
            // page and "Lake". The search text is set twice; the last value, " ab ", has only two
            // characters once trimmed. The button in the third child slot must therefore load
            // results for the earlier, trimmed query, which lists only the matching name.
            foreach (var (type, page) in new[] { (typeof(_View_Explore), "Explore"), (typeof(_View_Categories), "Categories"), (typeof(_View_Destination), "PlaceSearch") })
            {
                host.Store.PortalListings[page] = new() { page + " falls", "Lake" };
                var view = (ContentView)Activator.CreateInstance(type);
                var webView = view.FindByName<CustomWebView>("_customWebView");
                int loaded = 0;
                // Counting Navigated events tells the view's own first load apart from the load
                // the search causes.
                webView.Navigated += (s, e) => loaded++;
                Assert.True(Host.Until(() => loaded == 1));
                var search = view.FindByName<SearchBar>("txtExploreSearch");
                search.Text = "  " + page + " ";
                search.Text = " ab ";
                Click((Button)((StackLayout)view.Content).Children[2]);

                Assert.True(Host.Until(() => loaded == 2));
                Assert.Equal($"<html><body><ul><li>{page} falls</li></ul></body></html>", webView.GetPageContent().Result);
            }
        }
    }
}
