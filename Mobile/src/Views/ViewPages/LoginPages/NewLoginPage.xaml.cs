/*
 * Login screen opened with the settings view model, which it passes on to the Terms and Privacy
 * web pages. Each appearance adds two tap gestures: tapping the background fades out and hides
 * GroupView, and tapping the base layout takes focus from every input, which hides the keyboard.
 * Each disappearance clears the binding context and removes one recognizer from each of those
 * layouts. Close hides the keyboard on iOS and then pops the modal stack.
 */
using System;
using System.Linq;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Enums;
using Mobile.Globals;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Xamarin.Essentials;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;
using Project.Models.Utility.AppSettings;
using Mobile.ViewModels.PageModels.LinkedAccounts;

namespace Mobile.Views.ViewPages.LoginPages
{
    public partial class NewLoginPage : ContentPage
    {
        private SettingsViewModel _settingsModel;
        private AppData.AppModeData AppType;
        public NewLoginPage()
        {
            InitializeComponent();
        }

        public NewLoginPage(SettingsViewModel settingsModel)
        {
            InitializeComponent();
            _settingsModel = settingsModel;
            // AppType is only set by this constructor, not by the parameterless one.
            AppType = AppManager.GetAppType();
        }

        public void AddTapGesture()
        {
            TapGestureRecognizer backgroundTap = new TapGestureRecognizer();

            TapGestureRecognizer hideKeyboardTap = new TapGestureRecognizer();

            // The fade is awaited, so GroupView is made invisible only after it has faded to
            // opacity 0.
            backgroundTap.Tapped += async (s, o) => { await GroupView.FadeTo(0); GroupView.IsVisible = false; };
            hideKeyboardTap.Tapped += (s, o) => { HideKeyboard(); };
            HomePageBackGround.GestureRecognizers.Add(backgroundTap);
            BaseLayout.GestureRecognizers.Add(hideKeyboardTap);
        }

        /// <summary>
        /// Hides the keyboard by taking the focus from every input in the layout.
        /// </summary>
        void HideKeyboard()
        {
            // Descendants covers nested children too, so inputs inside inner layouts also lose
            // focus.
            foreach (var input in BaseLayout.Descendants().OfType<InputView>())
                input.Unfocus();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Adds one recognizer to each layout on every appearance; DisposeBindingContext
            // removes one from each when the page disappears, which keeps the counts from growing.
            AddTapGesture();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            DisposeBindingContext();
        }

        protected void DisposeBindingContext()
        {
            BindingContext = null;
            // Removes only the recognizer at index 0, and only when the collection exists and is
            // not empty.
            if (HomePageBackGround?.GestureRecognizers?.Count > 0)
            HomePageBackGround?.GestureRecognizers?.RemoveAt(0);

            if (BaseLayout?.GestureRecognizers?.Count > 0)
                BaseLayout?.GestureRecognizers?.RemoveAt(0);
        }

        private async void Button_Close(object sender, EventArgs e)
        {
            // On iOS the keyboard is dismissed before the modal page is popped.
            if (Device.RuntimePlatform == Device.iOS)
                HideKeyboard();

            await Navigation.PopModalAsync();
        }

        private async void Goto_Terms(object sender, EventArgs e)
        {
            // Terms and Privacy are pushed onto this page's navigation stack with the same
            // settings model.
            await Navigation.PushAsync(new WebViewPage(_settingsModel, PageType.Terms));
        }

        private async void Goto_Privacy(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new WebViewPage(_settingsModel, PageType.Privacy));
        }
    }
}
