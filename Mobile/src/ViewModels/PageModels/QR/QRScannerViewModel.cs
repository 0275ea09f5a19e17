/*
 * Closes the top popup and, when popModal is true, the top modal page. After a 10 ms pause, it
 * re-enables scanning if a BarcodeScannerPage is on top.
 */
using Mobile.Pages.QRs;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.QR
{
    public class QRScannerViewModel
    {
        private string text;

        public QRScannerViewModel(string text)
        {

        }
        private async Task Cancel(bool popModal)
        {
            await PopupNavigation.Instance.PopAsync(false);
            if (popModal)
                await Application.Current.MainPage.Navigation.PopModalAsync(false);
            await Task.Delay(10);
            var page = Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault();
            // Assumes the page's binding context is a BarcodeScannerViewModel. It sets
            // CanBeScanned and notifies the page.
            if (page is BarcodeScannerPage)
            {
                (page.BindingContext as BarcodeScannerViewModel).CanBeScanned = true;
                (page.BindingContext as BarcodeScannerViewModel).NotifyChangeForPage();
            }
        }
    }
}
