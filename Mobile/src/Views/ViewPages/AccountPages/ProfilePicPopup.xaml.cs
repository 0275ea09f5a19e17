/*
 * Popup that shows the image passed to its constructor and clears its IsShowing flag and binding
 * context when it closes.
 */
using System;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class ProfilePicPopup : PopupPage
    {
        /// <summary>
        /// Whether the popup is open; DetailsPage and Button_Close set it to false.
        /// </summary>
        public bool IsShowing { get; set; }

        public ProfilePicPopup(ImageSource src)
        {   
            InitializeComponent();
            Pic.Source = src;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // After base.OnDisappearing the binding context is set to null.
            DisposeBindingContext();
        }

        protected void DisposeBindingContext()
        {
            BindingContext = null;
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            // The flag is cleared before the await, so anything reading IsShowing sees the popup
            // as closed before the pop finishes.
            IsShowing = false;
            await Navigation.PopPopupAsync();
        }
    }
}
