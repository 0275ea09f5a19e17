using Xamarin.Forms;

namespace Mobile.Pages.QRs
{
    /// <summary>
    /// Sign-in by QR code.
    /// </summary>
    public class QRLoginPage : ContentPage
    {
        public QRLoginPage()
        {
            Title = "QR Login";
        }
    }
}
