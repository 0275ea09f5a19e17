/*
 * Page that hosts a barcode scan view. Its close button pops the page off the navigation stack.
 */
using System;
using Mobile.API;
using Mobile.Dependencies;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _BarcodeScanner : ContentPage
    {
        public _BarcodeScanner(ImageButton iButton = null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// PopAsync is not awaited, so the handler returns before the pop finishes.
        /// </summary>
        void Button_Close(object sender, EventArgs e) => Navigation.PopAsync();

        protected override void OnDisappearing()
        {
            
        }

        void scanView_OnScanResult(Result result)
        {
            
        }
    }
}
