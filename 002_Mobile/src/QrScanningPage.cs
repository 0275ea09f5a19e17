using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The page the account details' QR button opens.
    /// </summary>
    public class QrScanningPage : ContentPage
    {
    }
}
