/*
 * Shows a video link in a popup web view and, on Refresh, finds which playback qualities that
 * video has. Refresh reloads the stored Url with a Navigating hook. The hook reads the web view's
 * current Source. For a Vimeo or YouTube address it takes out the video id, cancels the navigation
 * and asks the REST client for a list of {quality, url} entries. The user picks a quality from an
 * action sheet, and the web view then loads that entry's url. The hook removes itself when it
 * catches a link, so only a later Refresh attaches it again.
 */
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
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Mobile.Views.ViewPages.AccountPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddUpdateUserUploadPage : PopupPage
    {
        /// <summary>
        /// The page that opened this popup, kept from the constructor.
        /// </summary>
        UserUploadPage RootPageCarrier { get; set; }

        /// <summary>
        /// Getter-only, so it is set once in the constructor and stays the address that Refresh
        /// reloads.
        /// </summary>
        string Url { get; }

        public AddUpdateUserUploadPage(UserUploadPage rootPage, string url)
        {
            InitializeComponent();
            RootPageCarrier = rootPage;
            // The first load here runs without the Navigating hook, so qualities are only looked
            // up after Refresh.
            VideoWebView.Source = Url = url;
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }

        private async void Button_Refresh(Object sender, EventArgs e)
        {
            await HtmlExtractionLoad();
        }

        public void OnCustomWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            var webView = sender as CustomWebView;
            var url = webView?.Source as UrlWebViewSource;
            var source = url?.Url;

            if (!string.IsNullOrEmpty(source))
            {
                if (source.Contains("vimeo.com"))
                {
                    String videoId = source.Substring(source.LastIndexOf("/") + 1);
                    ExtractVimeoQuality(videoId);

                    // Unsubscribing lets the chosen quality load; the refresh catches the link again.
                    webView.Navigating -= OnCustomWebViewNavigating;
                    e.Cancel = true;
                }
                // This is a separate check, not an else, so a source that contains both host names
                // goes through both branches.
                if (source.Contains("youtube.com"))
                {
                    // The id is taken from after the first '=' up to the next parameter, so
                    // "watch?v=abc&t=5" gives "abc".
                    String videoId = source.Substring(source.IndexOf("=") + 1).Split('&')[0];

                    ExtractYoutubeQuality(videoId);

                    webView.Navigating -= OnCustomWebViewNavigating;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Loads the page's link again with the video link caught, so its qualities are asked anew.
        /// </summary>
        Task HtmlExtractionLoad()
        {
            // Removing the handler before adding it keeps it attached once when Refresh is tapped
            // repeatedly; removing a handler that isn't attached does nothing.
            VideoWebView.Navigating -= OnCustomWebViewNavigating;
            VideoWebView.Navigating += OnCustomWebViewNavigating;
            // Setting Source starts a navigation, which raises Navigating and so runs the hook.
            VideoWebView.Source = Url;
            // Returns at once: the lookup happens later, through the navigation event, so awaiting
            // this does not wait for the qualities.
            return Task.CompletedTask;
        }

        void ExtractVimeoQuality(string videoId)
        {
            AskQuality($"vimeo/video/{videoId}/config");
        }

        void ExtractYoutubeQuality(string videoId)
        {
            AskQuality($"youtube/get_video_info?video_id={videoId}");
        }

        /// <summary>
        /// Reads the video's qualities ([{quality, url}]) from its host, under the base-URL setting, lets
        /// the user pick one and plays it.
        /// </summary>
        async void AskQuality(string resource)
        {
            var result = await ApplicationSettings.Client().ExecuteAsync(new RestRequest(resource));
            // A failed request becomes an empty array, so the action sheet then offers only
            // Cancel.
            var files = result.IsSuccessful ? JArray.Parse(result.Content) : new JArray();
            // The action sheet and the Source change run on the main thread, because the awaited
            // request may resume on another thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                string quality = await DisplayActionSheet("Quality", "Cancel", null, files.Select(f => (string)f["quality"]).ToArray());
                // DisplayActionSheet returns the tapped button's text; on Cancel no entry matches,
                // file is null and the source stays as it was.
                var file = files.FirstOrDefault(f => (string)f["quality"] == quality);
                if (file != null)
                    VideoWebView.Source = (string)file["url"];
            });
        }
    }
}
