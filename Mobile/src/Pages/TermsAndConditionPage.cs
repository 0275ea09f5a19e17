using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Terms and Conditions page opened from the settings screen.
    /// </summary>
    public class TermsAndConditionPage : ContentPage
    {
        public TermsAndConditionPage()
        {
            Title = "Terms and Conditions";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="TermsAndConditionPage"/>.
    /// </summary>
    public class TermsAndConditionViewModel : BaseViewModel
    {
    }
}
