using Mobile.Helpers.Renderers;
using Xamarin.Forms;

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
            Content = new HybridWebView { Source = ApplicationSettings.APIEndpointUrl + url };
        }
    }
}
