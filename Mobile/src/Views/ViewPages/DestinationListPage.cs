using Mobile.Helpers.Renderers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Client = Mobile.Services.Client.Client;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The list of destinations the backend gives for a path such as "/api/v4.0/destination/nearby?...".
    /// </summary>
    public class DestinationListPage : ContentPage
    {
        /// <summary>
        /// url is a path on the backend; the page loads it under the base URL setting.
        /// </summary>
        public DestinationListPage(string url)
        {
            var webView = new HybridWebView { Source = ApplicationSettings.APIEndpointUrl + url };
            webView.Navigating += OnNavigating;
            Content = webView;
        }

        /// <summary>
        /// A tapped destination links to its check-in page, which opens as a popup over the list.
        /// </summary>
        async void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            string checkIn = Client.WebsiteUrl + Client.AppDir + Client.CheckInApi.Replace("{Guid}", "");
            int at = e.Url.IndexOf(checkIn);
            if (at < 0)
                return;
            e.Cancel = true;
            await PopupNavigation.Instance.PushAsync(new DestinationDetailsPopupPage(e.Url.Substring(at + checkIn.Length).Split('?')[0]));
        }
    }
}
