using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The DRRMO page opened from the settings screen.
    /// </summary>
    public class DRRMOPage : ContentPage
    {
        public DRRMOPage()
        {
            Title = "DRRMO";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="DRRMOPage"/>.
    /// </summary>
    public class DRRMOViewModel : BaseViewModel
    {
    }
}
