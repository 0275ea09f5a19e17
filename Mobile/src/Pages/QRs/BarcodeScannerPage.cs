using Mobile.ViewModels;
using Xamarin.Forms;

namespace Mobile.Pages.QRs
{
    /// <summary>
    /// The barcode scanner page; its BindingContext is a BarcodeScannerViewModel.
    /// </summary>
    public class BarcodeScannerPage : ContentPage
    {
        public BarcodeScannerPage()
        {
            Title = "Scan Barcode";
            BindingContext = new BarcodeScannerViewModel();
        }
    }

    /// <summary>
    /// Scanner state of a <see cref="BarcodeScannerPage"/>.
    /// </summary>
    public class BarcodeScannerViewModel : BaseViewModel
    {
        /// <summary>
        /// Whether the scanner may read the next code.
        /// </summary>
        public bool CanBeScanned { get; set; }

        /// <summary>
        /// Tells the page that the scanner state changed.
        /// </summary>
        public void NotifyChangeForPage()
        {
            NotifyPropertyChanged(nameof(CanBeScanned));
        }
    }
}
