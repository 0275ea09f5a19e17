using Mobile.CustomRenderers;
using Mobile.Controls;
using Mobile.Globals;
using Mobile.Languages;
using Mobile.Utility;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Mobile.Enums.Enums;
using Project.Models.Utility;
using Xamarin.Forms.Xaml;
using Mobile.Services;

namespace Mobile.Views.ViewPages.AccountPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUpdateUserUploadPage : PopupPage
    {
        UserUploadPage RootPageCarrier { get; set; }

        public AddUpdateUserUploadPage(UserUploadPage rootPage, string url)
        {
            InitializeComponent();
            RootPageCarrier = rootPage;
            VideoWebView.Source = url;
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }

        private async void Button_Refresh(Object sender, EventArgs e)
        {
            await HtmlExtractionLoad();
        }

        /// <summary>
        /// Catches the first navigation to a Vimeo or YouTube link, pulls out the video id, asks
        /// for quality extraction and cancels the web view load.
        /// </summary>
        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            var webView = sender as CustomWebView;
            var url = webView?.Source as UrlWebViewSource;
            var source = url?.Url;

            if (!string.IsNullOrEmpty(source))
            {
                if (source.Contains("vimeo.com"))
                {
                    // The id is taken as everything after the last slash, so "vimeo.com/123" gives
                    // "123".
                    String videoId = source.Substring(source.LastIndexOf("/") + 1);
                    ExtractVimeoQuality(videoId);

                    // Unsubscribing means later navigations, including the refresh, reach the web
                    // view without being intercepted.
                    webView.Navigating -= OnCustomWebViewNavigating;
                    e.Cancel = true;
                }
                if (source.Contains("youtube.com"))
                {
                    // The id is taken as everything after the first '=', so "watch?v=abc&t=5"
                    // gives "abc&t=5".
                    String videoId = source.Substring(source.IndexOf("=") + 1);

                    ExtractYoutubeQuality(videoId);

                    webView.Navigating -= OnCustomWebViewNavigating;
                    e.Cancel = true;
                }
            }
        }

        Task HtmlExtractionLoad()
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }

        void ExtractVimeoQuality(string videoId)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }

        void ExtractYoutubeQuality(string videoId)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }
    }
}
