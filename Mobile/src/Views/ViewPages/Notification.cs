using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The notifications page of the portal.
    /// </summary>
    public class Notification : ContentPage
    {
        public Notification(string url)
        {
            Content = new HybridWebView { Source = url };
        }
    }
}
