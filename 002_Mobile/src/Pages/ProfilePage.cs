using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Profile page opened from the settings screen.
    /// </summary>
    public class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            Title = "Profile";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="ProfilePage"/>.
    /// </summary>
    public class ProfileViewModel : BaseViewModel
    {
    }
}
