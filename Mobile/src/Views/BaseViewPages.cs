/*
 * Ties the hybrid web views to native navigation. LoadWebviewURL sends a URL into a web view
 * through JavaScript and registers a callback that reads each string posted by the page. Depending
 * on the string, the callback opens a native modal page, switches tab, starts a version update,
 * opens a PDF link, or reloads both home web views with a cleaned URL. OnCustomWebViewNavigated
 * routes login and register URLs to their own modal pages and adds the device id to login links.
 * EscapeJsString escapes every URL before it goes into a single-quoted JavaScript literal.
 */
using Mobile.Dependencies;
using ZXing.Net.Mobile.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Mobile.Helpers.Renderers;
using Mobile.Events;
using Mobile.DataService;
using Mobile.Helpers;
using Project.Models.Enums;

namespace Mobile.Views
{
    /// <summary>
    /// Holds no state: the constructor ignores its argument, and the methods work on shared static
    /// pages such as HomeDashboard.Instance and HomeAccountDetail.HomeWebview.
    /// </summary>
    public class BaseViewPages
    {
        #region Parameters

        #endregion

        #region Methods

        public BaseViewPages(ContentView rootView = null)
        {
        }

        public static async void ShowQrScanner(object sender, EventArgs e)
        {
            ZXingScannerPage scanPage = new ZXingScannerPage();
            Services.Client.Client.RecordVisitOnScan(scanPage);
            await CustomPopupNavigation.Instance.PushAsync(scanPage, true);
        }



        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        public async void OnCustomWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            // Matching is a case-insensitive substring test, so any URL containing the path
            // triggers it, wherever the path appears.
            if (e.Url.IndexOf("home/account/login", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                // If the top modal is already a login page it is popped without animation first,
                // so repeated login navigations leave one login page on top instead of stacking
                // them.
                if (Application.Current.MainPage.Navigation.ModalStack.Count > 0 && Application.Current.MainPage.Navigation.ModalStack[Application.Current.MainPage.Navigation.ModalStack.Count - 1] is ViewPages.LoginViewPage)
                {
                    await Application.Current.MainPage.Navigation.PopModalAsync(false);
                }
                // The parameters start the query string, or join the one the URL already has.
                await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.LoginViewPage(e.Url + (e.Url.Contains("?") ? "&" : "?") + $"deviceId={ Mobile.App.DeviceId}&isFcmApp={Constants.IsAppCenter}"), true);
            }
            else if (e.Url.IndexOf("home/account/register", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                // Same replacement rule as for login, but register URLs are passed on without a
                // device id.
                if (Application.Current.MainPage.Navigation.ModalStack.Count > 0 && Application.Current.MainPage.Navigation.ModalStack[Application.Current.MainPage.Navigation.ModalStack.Count - 1] is ViewPages.RegistrationViewPage)
                {
                    await Application.Current.MainPage.Navigation.PopModalAsync(false);
                }
                await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.RegistrationViewPage(e.Url), true);
            }
        }

        public static void LoadWebviewURL(HybridWebView webView, string url, bool registerAction = true, Action onBackDoParentAction = null, Action action = null)
        {
            // The escaped URL is assigned to window.location, so the page navigates in place.
            webView.EvaluateJavaScriptAsync($"window.location='{EscapeJsString(url)}'");
            if (registerAction)
            {
                // With no back action given, the home dashboard's actionBackFunc is used; it runs
                // just before a version update starts.
                if (onBackDoParentAction == null)
                {
                    onBackDoParentAction = ViewPages.HomeDashboard.Instance.actionBackFunc;
                }
                // Routing is by case-insensitive substring, and the first matching branch wins, so
                // a string containing both "notifications" and "messages" opens the Notification
                // page.
                webView.RegisterAction(async (data) =>
                {
                    // Only strings containing ExternalAppHomeURL are treated as in-app links; all
                    // other strings are checked for version messages or PDF links.
                    if (data.IndexOf(Constants.ExternalAppHomeURL, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        if (data.IndexOf("profile/view", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            string profileURL = data + (data.Contains("?") ? "&" : "?") + $"deviceId={ Mobile.App.DeviceId}&isFcmApp={Constants.IsAppCenter}";
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.ProfileViewer(profileURL) { Title = "ProfileViewer" }, true);

                        }
                        else if (data.IndexOf("notifications", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.Notification(data) { Title = "Notification" }, true);
                        }
                        else if (data.IndexOf("tasks/view", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            // Task links load into the shared task detail view and switch the tab
                            // strip to index 2 instead of opening a modal.
                            TaskDetail.Instance.LoadURL(data, string.Empty);
                            TabStrip.Instance.SelectedIndex = 2;

                        }
                        else if (data.IndexOf("messages", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.Messages() { Title = "Messages" }, true);
                        }
                        else if (data.IndexOf("board/forward", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.BoardForwardPage(data), true);
                        }
                        else if (data.IndexOf('?') < 0)
                        {
                            // A link without parameters has none to clean: both views load it as it is.
                            string targetUrl = EscapeJsString(data);
                            ViewPages.HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");
                            ViewPages.HomeDashboard.Instance.webView.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");
                        }
                        else
                        {
                            // Only the text between the first and second "?" is read as the query;
                            // anything after a second "?" is dropped.
                            string[] splitURLToRemoveParamEmpty = data.Split('?');
                            string[] splitURLToRemoveParam = splitURLToRemoveParamEmpty[1].Split('&');
                            // The path first, then every parameter; trimmed below to the ones kept.
                            string[] validUrlToLoad = new string[splitURLToRemoveParam.Length + 1];
                            validUrlToLoad[0] = splitURLToRemoveParamEmpty[0];
                            int j = 1;
                            for (int i = 0; i < splitURLToRemoveParam.Length; i++)
                            {
                                // A parameter is dropped when it contains success_msg or
                                // failure_msg anywhere, ignoring case, so names or values that
                                // merely include these texts go too; success_msgtype already
                                // matches the success_msg test.
                                if (splitURLToRemoveParam[i].IndexOf("success_msg", StringComparison.CurrentCultureIgnoreCase) < 0 && splitURLToRemoveParam[i].IndexOf("success_msgtype", StringComparison.CurrentCultureIgnoreCase) < 0 && splitURLToRemoveParam[i].IndexOf("failure_msg", StringComparison.CurrentCultureIgnoreCase) < 0)
                                {
                                    validUrlToLoad[j] = splitURLToRemoveParam[i];
                                    j = j + 1;
                                }
                            }
                            // j counts the path plus the kept parameters, so after the resize the
                            // array holds only those.
                            Array.Resize(ref validUrlToLoad, j);
                            // With three or more kept parameters, only the first three are used;
                            // for example, path?a=1&b=2&c=3&d=4 loads path?a=1&b=2&c=3.
                            if (validUrlToLoad.Length > 3)
                            {
                                string targetUrl = EscapeJsString($"{validUrlToLoad[0]}?{validUrlToLoad[1]}&{validUrlToLoad[2]}&{validUrlToLoad[3]}");
                                ViewPages.HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");
                                ViewPages.HomeDashboard.Instance.webView.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");

                            }
                            else
                            {
                                // Example: "path?p=1&success_msg=ok&q=2" keeps p=1 and q=2 (j = 3)
                                // and loads "path?p=1&q=2". If every parameter is dropped (j = 1),
                                // the URL ends in a bare "?".
                                string targetUrl = EscapeJsString($"{validUrlToLoad[0]}?{string.Join("&", validUrlToLoad, 1, j - 1)}");
                                ViewPages.HomeAccountDetail.HomeWebview.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");
                                ViewPages.HomeDashboard.Instance.webView.EvaluateJavaScriptAsync($"window.location='{targetUrl}'");
                            }
                        }
                    }
                    else if (data.IndexOf("APP_VERSION", StringComparison.CurrentCultureIgnoreCase) >= 0 || data.IndexOf("APP_NO_VERSION_UPDATE", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        // OPTIONAL is tested before MANDATORY, since the outer test matched
                        // APP_VERSION, which both contain. Optional passes "0" and mandatory
                        // passes "1" to VersionUpdate, after the back action has run.
                        if (data.IndexOf("APP_VERSION_UPDATE_OPTIONAL", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            Value valVersionIsMandatory = new Value("0");
                            onBackDoParentAction();
                            Functions.VersionUpdate(valVersionIsMandatory);
                        }
                        else if (data.IndexOf("APP_VERSION_UPDATE_MANDATORY", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            Value valVersionIsMandatory = new Value("1");
                            onBackDoParentAction();
                            Functions.VersionUpdate(valVersionIsMandatory);
                        }
                        else if (data.IndexOf("APP_NO_VERSION_UPDATE", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            // This branch returns before action, so the extra action runs only for
                            // the other handled messages.
                            await Application.Current.MainPage.Navigation.PushModalAsync(new ViewPages.HomeAccountDetail(isStack: true), false);
                            return;
                        }
                    }
                    else
                    {
                        // Strings outside both groups are ignored unless they are PDF print links,
                        // which are opened outside the app through the launcher.
                        if (data.IndexOf("form/print/pdf/", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            await Launcher.OpenAsync(new Uri(data));
                        }
                        else
                        {
                            // Unmatched strings also skip action.
                            return;//do nothing
                        }
                    }

                    // Reached after in-app links, optional or mandatory updates, a PDF launch, or
                    // an APP_VERSION string that matches none of the three version cases.
                    action?.Invoke();
                });
            }
        }

        private static string EscapeJsString(string value)
        {
            // Null and empty are returned unchanged; interpolated into window.location, both give
            // an empty literal.
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Backslash and both kinds of quote are escaped so the value cannot end the
                // single-quoted literal. CR, LF, U+2028 and U+2029 are escaped because they break
                // a JavaScript string. For example, it's becomes it\'s.
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        public static async void SearchByDestination(string param = "", bool isFavourite = false, Location location = null)
        {
            try
            {
                // When no location is given, the device position is requested with medium accuracy
                // and a seven-second timeout.
                if (location == null)
                {
                    GeolocationRequest request = new GeolocationRequest
                    {
                        DesiredAccuracy = GeolocationAccuracy.Medium,
                        Timeout = TimeSpan.FromSeconds(7)
                    };
                    location = await Geolocation.GetLocationAsync(request);
                }


                // The search text is escaped, so characters like "&" stay in the key.
                ViewPages.DestinationListPage destinationListPage = new ViewPages.DestinationListPage($"/api/v4.0/destination/nearby?lat={location.Latitude}&lng={location.Longitude}&key={Uri.EscapeDataString(param ?? "")}");
                await Application.Current.MainPage.Navigation.PushModalAsync(destinationListPage, true);
            }
            catch (Exception ex)
            {
                // Any failure, such as a denied permission or a timed-out lookup, is only written
                // to debug output, and no page opens.
                Debug.WriteLine(ex.ToString());
            }
        }

        #endregion
    }
}
