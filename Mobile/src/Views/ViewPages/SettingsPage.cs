using Xamarin.Forms;

namespace Mobile.Views.ViewPages
{
    /// <summary>
    /// The settings screen as a page: the settings tab's view.
    /// </summary>
    public class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            Title = "Settings";
            Content = new _View_Settings();
        }
    }
}
