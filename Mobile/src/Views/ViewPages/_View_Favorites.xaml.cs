/*
 * Code-behind for a reusable favorites view embedded in a page. Its constructor builds the XAML
 * layout and writes a debug trace. The event handlers cover search, QR, refresh and login actions
 * raised from the XAML. RefreshPage is public, so a host can ask the view to reload.
 */
using System;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using Mobile.Helpers;
using Xamarin.Essentials;
using Mobile.Services;
using Project.Models.Enums_;
using Mobile.Views.ViewPages.QRcode;
using Rg.Plugins.Popup.Extensions;
using Mobile.Resources;
using Mobile.Views.ViewPages.Registration;
using System.Diagnostics;

namespace Mobile.Views.ViewPages
{
    public partial class _View_Favorites : ContentView
    {
        public _View_Favorites()
        {
            InitializeComponent();
            Debug.WriteLine("Making _View_Favorites");
        }

        #region events

        protected void DisposeBindingContext()
        {

        }

        /// <summary>
        /// ContentView has no appearing lifecycle of its own. This declares a new virtual method
        /// rather than overriding one, so it runs only when some code calls it.
        /// </summary>
        protected virtual async void OnDisappearing()
        {

        }

        private void txtExploreSearch_SearchButtonPressed(object sender, EventArgs e)
        {
        }

        private void txtExploreSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private async void QrButtonClicked(object sender, EventArgs e)
        {

        }

        #region Refresh button

        private void Button_Refresh(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This public method is the entry point that lets a hosting page trigger a refresh from
        /// outside the view.
        /// </summary>
        public void RefreshPage()
        {
            
        }
        #endregion


        #region LoginButtons
        private void Button_ToLogin(object sender, EventArgs e)
        {

        }

        #endregion

        private async void onLogin(object sender, EventArgs s)
        {

        }
        private async void onLogout(object sender, EventArgs s)
        {

        }
        #endregion
    }
}
