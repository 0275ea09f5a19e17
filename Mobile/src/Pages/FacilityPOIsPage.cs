using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Facility POIs page opened from the settings screen.
    /// </summary>
    public class FacilityPOIsPage : ContentPage
    {
        public FacilityPOIsPage()
        {
            Title = "Facility POIs";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="FacilityPOIsPage"/>.
    /// </summary>
    public class FacilityPOIsViewModel : BaseViewModel
    {
    }
}
