using System.Threading.Tasks;
using Project.Models.Models;
using Xamarin.Forms;

namespace Mobile.Pages.QRs
{
    /// <summary>
    /// The QR scanner page.
    /// </summary>
    public class QRScannerPage : ContentPage
    {
        public QRScannerPage()
        {
            Title = "Scan QR Code";
        }
    }

    /// <summary>
    /// Actions of the <see cref="QRScannerPage"/>.
    /// </summary>
    public class QRScannerPageViewModel
    {
        /// <summary>
        /// Closes the scanner page on top of the main navigation stack.
        /// </summary>
        public static async Task Cancel(object sender, RequestDetails details)
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
