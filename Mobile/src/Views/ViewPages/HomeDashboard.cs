using System;
using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The dashboard of the web portal in its own web view.
    /// </summary>
    public class HomeDashboard : ContentPage
    {
        private static HomeDashboard instance;

        /// <summary>
        /// The one dashboard page of the app, created on first use.
        /// </summary>
        public static HomeDashboard Instance => instance ?? (instance = new HomeDashboard());

        public HybridWebView webView { get; } = new HybridWebView();

        /// <summary>
        /// The dashboard's back action: goes back in its web view when it can.
        /// </summary>
        public Action actionBackFunc { get; }

        public HomeDashboard()
        {
            Content = webView;
            actionBackFunc = () =>
            {
                if (webView.CanGoBack)
                    webView.GoBack();
            };
        }
    }
}
