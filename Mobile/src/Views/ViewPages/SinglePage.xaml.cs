/*
 * Full page that shows one web address in its web view, with an optional title bar and buttons to
 * close, refresh and go back. The address and title are HTML-decoded, and the address is passed
 * through GetWebLoginUrl before loading. After each navigation, the Back button is hidden on
 * place-search pages and HideTop runs after a short pause.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SinglePage : ContentPage
    {
        /// <summary>
        /// Write-only: loads the address in the page's web view.
        /// </summary>
        string Url { set { _customWebView.Source = value; } }

        /// <summary>
        /// Setting this only subscribes the given handler to Navigated. Assignments made while the
        /// web view is null are dropped, and repeated assignments add handlers rather than replace
        /// them.
        /// </summary>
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

        public SinglePage()
        {
            InitializeComponent();
            StackLayoutTitle.IsVisible = false;
        }

        public SinglePage(string url, string title = "")
        {
            // Decoding must happen before the login URL is built, so that entities such as "&amp;"
            // do not reach the wrapped URL.
            url = WebUtility.HtmlDecode(url);
            InitializeComponent();
            Url = Services.Client.Client.GetWebLoginUrl(url);
            // Example: "Caf&#233;" becomes "Café", and an empty title hides the title bar instead
            // of showing an empty label.
            title = WebUtility.HtmlDecode(title);

            if (string.IsNullOrEmpty(title))
            {
                StackLayoutTitle.IsVisible = false;
            }
            else
            {
                LabelTitle.Text = title;
            }
        }

        async void Button_Close(object sender, EventArgs e)
        {
            _ = await Navigation.PopAsync();
        }

        public async void OnCustomWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            Button_Back.IsVisible = !e.Url.Contains("Main/PlaceSearch");


            await Task.Delay(500);
            await _customWebView.HideTop();
        }


        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
        }

        void Button_Refresh(object sender, EventArgs e)
        {
            _customWebView.RefreshView();
        }
    }
}
