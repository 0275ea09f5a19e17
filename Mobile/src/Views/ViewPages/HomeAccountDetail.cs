using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The home page of the web portal, shown in the one home web view of the app.
    /// </summary>
    public class HomeAccountDetail : ContentPage
    {
        /// <summary>
        /// The home web view; the app loads the dashboard in it on start.
        /// </summary>
        public static HybridWebView HomeWebview { get; } = new HybridWebView();

        static HomeAccountDetail()
        {
            // The portal's login and register addresses open the app's own pages.
            HomeWebview.Navigated += new BaseViewPages().OnCustomWebViewNavigated;
        }

        /// <summary>
        /// isStack is true when the page is pushed on a navigation stack rather than shown as a root.
        /// </summary>
        public HomeAccountDetail(bool isStack)
        {
            Content = HomeWebview;
        }
    }
}
