using Mobile.ViewModels.PageModels;
using Xamarin.Forms;
using static Mobile.Enums.Enums;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The Terms or Privacy page the login screen opens, bound to the settings view model.
    /// </summary>
    public class WebViewPage : ContentPage
    {
        public WebViewPage(SettingsViewModel settings, PageType pageType)
        {
            BindingContext = settings;
            Title = pageType == PageType.Terms ? "Terms and Conditions" : "Privacy Policy";
        }
    }
}
