/*
 * Content view that shows a web page in its web view, starts a main refresh from the constructor
 * and offers refresh, QR scan and search controls. Both search handlers apply the same length rule
 * before storing text in searchText. After each navigation it waits half a second and calls
 * HideTop.
 */
using System;
using System.Threading.Tasks;
using ZXing;
using Mobile.Services.Controllers.APIControllers;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Mobile.Services.Client.Client;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _View_Categories : ContentView
    {
        public _View_Categories()
        {
            InitializeComponent();
            // The constructor does not wait for this refresh; it continues after construction
            // returns.
            RefreshMainView();
        }

        private void OnLoginHandler(object sender, EventArgs s)
        {
        }

        protected void DisposeBindingContext()
        {
            if (BindingContext is IDisposable disposableContext)
            {
                disposableContext.Dispose();
            }
        }

        protected virtual void OnDisappearing()
        {
            DisposeBindingContext();
        }


        void txtExploreSearch_SearchButtonPressed(object sender, EventArgs e)
        {
            var query = txtExploreSearch.Text ?? "";
            query = query.Trim();
            if (string.IsNullOrEmpty(query))
                return;
            // Example: "  ab " trims to "ab", which is too short, so searchText keeps its last
            // accepted value, while "  cafe " stores "cafe".
            if (query.Length < 3)
                return;
            searchText = query;
        }

        void txtExploreSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var query = txtExploreSearch.Text ?? "";
            query = query.Trim();
            // Clearing the box does not clear searchText; empty text is ignored just like short
            // text.
            if (string.IsNullOrEmpty(query))
                return;
            if (query.Length < 3)
                return;
            searchText = query;
        }

        private async void QrButtonClicked(object sender, EventArgs e)
        {
            await OnScanQRCodeTapped();
        }

        private async void Button_Refresh(object sender, EventArgs e)
        {
            await _customWebView.RefreshViewMain();
        }

        private async void WebView_Navigated(object s, WebNavigatedEventArgs e)
        {
            await Task.Delay(500);
            await _customWebView.HideTop();
        }

        private void WebView_Navigating(object s, WebNavigatingEventArgs e)
        {
        }

        private async void RefreshMainView()
        {
            await _customWebView.RefreshViewMain();
        }
    }
}
