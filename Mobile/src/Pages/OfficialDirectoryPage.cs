using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Official Directory page opened from the settings screen.
    /// </summary>
    public class OfficialDirectoryPage : ContentPage
    {
        public OfficialDirectoryPage()
        {
            Title = "Official Directory";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="OfficialDirectoryPage"/>.
    /// </summary>
    public class OfficialDirectoryViewModel : BaseViewModel
    {
    }
}
