using Xamarin.Forms;

namespace Mobile.Pages
{
    /// <summary>
    /// The Contact Us page opened from the settings screen.
    /// </summary>
    public class ContactUsPage : ContentPage
    {
        public ContactUsPage()
        {
            Title = "Contact Us";
        }
    }
}
