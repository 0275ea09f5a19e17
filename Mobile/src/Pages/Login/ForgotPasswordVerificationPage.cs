using Project.Models.Models;
using Xamarin.Forms;

namespace Mobile.Pages.Login
{
    /// <summary>
    /// Opened after a forgot-password request succeeds; shows the request's result message.
    /// </summary>
    public class ForgotPasswordVerificationPage : ContentPage
    {
        public ForgotPasswordVerificationPage(ProcessResult result)
        {
            Title = "Forgot Password Verification";
            BindingContext = result;
            Content = new Label { Text = result.Message };
        }
    }
}
