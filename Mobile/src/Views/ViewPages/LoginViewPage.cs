using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The portal's login page, opened when the portal navigates to its login address.
    /// </summary>
    public class LoginViewPage : ContentPage
    {
        public LoginViewPage(string url)
        {
            Content = new HybridWebView { Source = url };
        }
    }
}
