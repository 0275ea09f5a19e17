using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Find a Guide page opened from the settings screen.
    /// </summary>
    public class FindAGuidePage : ContentPage
    {
        public FindAGuidePage()
        {
            Title = "Find a Guide";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="FindAGuidePage"/>.
    /// </summary>
    public class FindAGuideViewModel : BaseViewModel
    {
    }
}
