using Mobile.Helpers.Renderers;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The portal's registration page, opened when the portal navigates to its register address.
    /// </summary>
    public class RegistrationViewPage : ContentPage
    {
        public RegistrationViewPage(string url)
        {
            Content = new HybridWebView { Source = url };
        }
    }
}
