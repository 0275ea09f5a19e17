using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The page the login screen's register button opens.
    /// </summary>
    public class RegisterPage : ContentPage
    {
    }
}
