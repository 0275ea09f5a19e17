using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Place History page opened from the settings screen.
    /// </summary>
    public class VisitPage : ContentPage
    {
        public VisitPage()
        {
            Title = "Place History";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="VisitPage"/>.
    /// </summary>
    public class VisitViewModel : BaseViewModel
    {
    }
}
