using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The About Us page opened from the settings screen.
    /// </summary>
    public class AboutUsPage : ContentPage
    {
        public AboutUsPage()
        {
            Title = "About Us";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="AboutUsPage"/>.
    /// </summary>
    public class AboutUsViewModel : BaseViewModel
    {
    }
}
