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
        /// The portal's search page this view shows (see Client.GetSearchPageUrl); none for other pages.
        /// </summary>
        public string SearchPage { get; set; }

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

        /// <summary>
        /// Loads SearchPage for the current search text; without one, reloads the page shown.
        /// </summary>
        public Task RefreshViewMain()
        {
            if (SearchPage == null)
                Reload();
            else
                Source = Services.Client.Client.GetSearchPageUrl(SearchPage);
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
