using Mobile.ViewModels.PageModels;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The settings screen, bound to a SettingsViewModel.
    /// </summary>
    public class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            BindingContext = new SettingsViewModel();
        }
    }
}
