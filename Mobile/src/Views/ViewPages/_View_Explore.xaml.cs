/*
 * Content view that shows a web page with QR scanning, search and refresh controls, and releases
 * the web view's memory when done. The constructor starts a main refresh without waiting for it,
 * then turns on the web view's QR mode and routes its QR tap callback to OnScanQRCodeTapped, the
 * same call the QR button makes. Search text is stored in searchText only once its trimmed length
 * is at least three. Both OnDisappearing and Dispose call PerformSomeMemoryCleanUp on the web
 * view.
 */
using System;
using System.Threading.Tasks;
using Mobile.Services.Controllers.APIControllers;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Mobile.Services.Client.Client;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _View_Explore : ContentView, IDisposable
    {
        public _View_Explore()
        {
            InitializeComponent();
            RefreshMainView();
            _customWebView.IsScanQr = true;
            // The callback's argument is ignored; every tap starts the same scan as the QR button.
            _customWebView.onQrCodeTapScanped = async (b) => { await OnScanQRCodeTapped(); };
        }

        private void OnLoginHandler(object sender, EventArgs s)
        {
        }

        protected virtual void OnDisappearing()
        {
            // The web view is cleaned up before the binding context is disposed.
            _customWebView.PerformSomeMemoryCleanUp();
            DisposeBindingContext();
        }

        protected void DisposeBindingContext()
        {
            if (BindingContext is IDisposable disposableContext)
            {
                disposableContext.Dispose();
            }
        }

        void txtExploreSearch_SearchButtonPressed(object sender, EventArgs e)
        {
            var query = txtExploreSearch.Text ?? "";
            query = query.Trim();

            if (string.IsNullOrEmpty(query))
                return;
            // Example: "ab" is dropped while "lake" replaces searchText; empty input also leaves
            // the old value in place.
            if (query.Length < 3)
                return;

            searchText = query;
        }

        void txtExploreSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var query = txtExploreSearch.Text ?? "";
            query = query.Trim();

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
        
        public void Dispose()
        {
            _customWebView.PerformSomeMemoryCleanUp();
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
