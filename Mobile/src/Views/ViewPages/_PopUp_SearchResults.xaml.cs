/*
 * Popup that shows a search results web page with an optional title bar, opened with a URL, a
 * title and an optional action for the caller. The URL and title are HTML-decoded, and the URL
 * goes through GetWebLoginUrl before loading. After each navigation, the handler either turns a
 * "callback:qrscanner" address into a QR scan request, or checks connectivity, calls HideTop and
 * shows or hides the Back button. Closing, from Back or from a lost connection, runs the caller's
 * action and then clears the whole popup stack.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using ZXing;
using Mobile.Services.Controllers.APIControllers;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Mobile.Services.Client.Client;
using Mobile.Features.CurrentLocation;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PopUp_SearchResults : PopupPage
    {
        /// <summary>
        /// Write-only: loads the address in the page's web view.
        /// </summary>
        string Url { set { _customWebView.Source = value; } }

        EventHandler<WebNavigatedEventArgs> onNavigate
        {
            set
            {
                if (_customWebView != null)
                {
                    _customWebView.Navigated += value;
                }
            }
        }

        /// <summary>
        /// Supplied by the caller and run by Close before the popups are cleared; null means
        /// nothing runs.
        /// </summary>
        Action onBackDoParentAction { set; get; }

        public _PopUp_SearchResults(string url, string title, Action onBackDoParentAction = null)
        {
            InitializeComponent();

            url = WebUtility.HtmlDecode(url);
            Url = GetWebLoginUrl(url);
            title = WebUtility.HtmlDecode(title);
            this.onBackDoParentAction = onBackDoParentAction;
            if (string.IsNullOrEmpty(title))
            {
                StackLayoutTitle.IsVisible = false;
            }
            else
            {
                LabelTitle.Text = title;
            }
        }

        private async void GetCurrentLocation()
        {
            do
            {
                // Repeats the request until a location is available, so the script call below
                // always gets both coordinates.
                await StaticValues._userLocationViewModelMain.GetLocationAsync();
            }
            while (StaticValues._userLocationViewModelMain.CurrentLocation == null);

            // Example: a position of 52.5, 13.4 produces addCoordinatesToBuilding('52.5',  '13.4')
            // in the page.
            await _customWebView.EvaluateJavaScriptAsync($"addCoordinatesToBuilding('{StaticValues._userLocationViewModelMain.CurrentLocation.Position.Latitude}',  '{StaticValues._userLocationViewModelMain.CurrentLocation.Position.Longitude}')");
        }

        protected override void OnDisappearing()
        {
            DisposeBindingContext();
            base.OnDisappearing();
        }

        protected void DisposeBindingContext()
        {
            if (BindingContext is IDisposable disposableContext)
            {
                disposableContext.Dispose();
            }
        }

        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        public async void OnCustomWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            var url = e.Url;

            // Example: "callback:qrscanner?callbackParams=abc" loses its prefix to become
            // "callbackParams=abc", and the parsed callbackParams value "abc" goes to
            // OnScanQRCodeTapped.
            if (url.StartsWith("callback:qrscanner"))
            {
                url = url.Replace("callback:qrscanner?", "");
                var qrUrl = HttpUtility.ParseQueryString(url);
                var dest = qrUrl["callbackParams"];
                await OnScanQRCodeTapped(dest);
                // This branch returns before the connectivity check, so scan callbacks are handled
                // even without internet.
                return;
            }

            var networkAccess = Connectivity.NetworkAccess;
            if (networkAccess != NetworkAccess.Internet)
            {
                await DialogService.ShowAlertAsync("No internet connection!!");
                Close();
                return;
            }

            await Task.Delay(500);
            await _customWebView.HideTop();

            // Back is hidden only on place-search pages; every other address shows it.
            if (e.Url.Contains("Main/PlaceSearch"))
            {
                Button_Back.IsVisible = false;

            }
            else
            {
                Button_Back.IsVisible = true;
            }
        }

        async void Button_Back_Clicked(object sender, EventArgs e)
        {
            Close();
        }

        private void Close()
        {
            // The caller's action runs first, then every popup, not only this one, is removed.
            onBackDoParentAction?.Invoke();
            PopupNavigation.Instance.Clear();
        }

        void Button_Refresh(object sender, EventArgs e)
        {
            _customWebView.RefreshView();
        }
    }
}
