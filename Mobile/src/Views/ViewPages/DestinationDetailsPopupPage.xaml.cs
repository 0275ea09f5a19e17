/*
 * Popup that loads a check-in web page for one destination and lets the user confirm the check-in
 * from it. The constructor builds the page address from the client settings, the given guid and a
 * suffix that GetPostsUrlAppend builds from the stored Imei value, then loads the GetWebLoginUrl
 * form of that address. When Check-in is tapped, the page's text is read back, and a non-blank
 * "result" value is passed to PlacesController.CheckInRoute before the popups are closed.
 * Navigation is cancelled and the popups are closed when the device has no internet access.
 */
using System;
using System.Threading.Tasks;
using Model.Resources.Entities;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DestinationDetailsPopupPage : PopupPage
    {
        /// <summary>
        /// Write-only: loads the address in the page's web view.
        /// </summary>
        string Url { set { _customWebView.Source = value; } }

        public DestinationDetailsPopupPage(string guid)
        {
            InitializeComponent();

            LoadCSS loadCSS = Services.Client.Client.GetLoadCss();
            // The guid replaces the "{Guid}" placeholder in the check-in path; the login URL on the
            // next line escapes the whole URL.
            string url = $"{Services.Client.Client.BaseUrl}{Services.Client.Client.WebsiteUrl}{Services.Client.Client.AppDir}{Services.Client.Client.CheckInApi.Replace("{Guid}", guid)}{Services.Client.Client.GetPostsUrlAppend(loadCSS.Imei)}";
            Url = Services.Client.Client.GetWebLoginUrl(url);
            StackLayoutTitle.IsVisible = false;
        }

        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        public void OnCustomWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
        }

        async void Button_Back_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAllPopupAsync();
        }

        void Button_Refresh(object sender, EventArgs e)
        {
            _customWebView.RefreshView();
        }

        /// <summary>
        /// Reads the page body as JSON. Check-in only runs when a non-blank "result" value is
        /// present; otherwise, and for text that is not JSON, the popup stays open.
        /// </summary>
        async void CheckinClicked(object sender, EventArgs e)
        {
            var GUID = "";

            LoadCSS loadCSS = Services.Client.Client.GetLoadCss();
            String json = await _customWebView.GetPageContent();
            if (!string.IsNullOrEmpty(json))
            {
                JObject o;
                try
                {
                    o = JObject.Parse(json);
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    return;
                }

                if (o["result"] != null)
                {
                    GUID = o["result"].ToString();
                    // Example: a body of {"result":"abc"} yields GUID "abc" and the check-in runs,
                    // while {"result":"  "} trims to empty and nothing happens.
                    if (!string.IsNullOrEmpty(GUID.Trim()))
                    {
                        var cntRoute = new Services.Controllers.APIControllers.PlacesController();
                        cntRoute.CheckInRoute(GUID);
                        // Closing happens only on this path, after the check-in call has been
                        // made.
                        await Navigation.PopAllPopupAsync();
                    }
                }
            }
        }

        private async void WebView_Navigated(object s, WebNavigatedEventArgs e)
        {
            // Only an exact match of this homepage address triggers the main refresh; any other
            // URL, including one with a trailing slash or a query, skips it.
            if (e.Url == "https://office.campus.example/homepage") _customWebView.RefreshViewMain();
            // HideTop runs after a one-second pause on every navigation, whether or not the
            // refresh above ran.
            await Task.Delay(1000);
            await _customWebView.HideTop();
        }

        private async void WebView_Navigating(object s, WebNavigatingEventArgs e)
        {
            var networkAccess = Xamarin.Essentials.Connectivity.NetworkAccess;
            if (networkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                // Cancel is set before the first await because the handler hands control back to
                // the web view at that await, and a later assignment would come too late to stop
                // the navigation.
                e.Cancel = true;
                await DialogService.ShowAlertAsync("No internet connection!!");
                // After the alert is dismissed, every open popup is removed, not only this one.
                await Navigation.PopAllPopupAsync();
                return;
            }
        }
    }
}
