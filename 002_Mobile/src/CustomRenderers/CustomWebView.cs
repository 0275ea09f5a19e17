using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile.CustomRenderers
{
    /// <summary>
    /// The web view of the portal pages.
    /// </summary>
    public class CustomWebView : WebView
    {
        /// <summary>
        /// Whether the page may start a QR scan through onQrCodeTapScanped.
        /// </summary>
        public bool IsScanQr { get; set; }

        public Action<object> onQrCodeTapScanped { get; set; }

        /// <summary>
        /// Hides the top section of the page shown.
        /// </summary>
        public Task HideTop()
        {
            return EvaluateJavaScriptAsync("var h = document.querySelector('header'); if (h) h.style.display = 'none';");
        }

        public void RefreshView()
        {
            Reload();
        }

        public Task RefreshViewMain()
        {
            Reload();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The text of the page shown.
        /// </summary>
        public Task<string> GetPageContent()
        {
            return EvaluateJavaScriptAsync("document.body.innerText");
        }

        public void PerformSomeMemoryCleanUp()
        {
            onQrCodeTapScanped = null;
            Source = null;
        }
    }
}
