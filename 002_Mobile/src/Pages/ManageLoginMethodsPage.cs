using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Manage Login Methods page opened from the settings screen.
    /// </summary>
    public class ManageLoginMethodsPage : ContentPage
    {
        public ManageLoginMethodsPage()
        {
            Title = "Manage Login Methods";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="ManageLoginMethodsPage"/>.
    /// </summary>
    public class ManageLoginMethodsViewModel : BaseViewModel
    {
    }
}
