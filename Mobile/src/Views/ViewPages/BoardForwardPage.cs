using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// A board/forward page of the portal.
    /// </summary>
    public class BoardForwardPage : ContentPage
    {
        public BoardForwardPage(string url)
        {
            Content = new HybridWebView { Source = url };
        }
    }
}
