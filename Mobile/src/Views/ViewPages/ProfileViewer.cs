using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// A profile page of the portal.
    /// </summary>
    public class ProfileViewer : ContentPage
    {
        public ProfileViewer(string url)
        {
            Content = new HybridWebView { Source = url };
        }
    }
}
