using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Privacy Policy page opened from the settings screen.
    /// </summary>
    public class PrivacyPolicyPage : ContentPage
    {
        public PrivacyPolicyPage()
        {
            Title = "Privacy Policy";
        }
    }

    /// <summary>
    /// The view model App.Navigator binds to <see cref="PrivacyPolicyPage"/>.
    /// </summary>
    public class PrivacyPolicyViewModel : BaseViewModel
    {
    }
}
