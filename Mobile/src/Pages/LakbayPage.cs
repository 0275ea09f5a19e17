using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Lakbay page opened from the settings screen.
    /// </summary>
    public class LakbayPage : ContentPage
    {
        public LakbayPage()
        {
            Title = "Lakbay";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="LakbayPage"/>.
    /// </summary>
    public class LakbayViewModel : BaseViewModel
    {
    }
}
