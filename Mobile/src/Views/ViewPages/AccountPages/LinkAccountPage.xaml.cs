/*
 * Shows the user's linked accounts on a LinkedAccountModel passed in by the caller. Each time it
 * appears, it reloads the list from the data service. When it disappears, it signs out of the
 * Facebook and Google clients, removes this page's handlers from those clients and reloads the
 * homepage before clearing its binding context.
 */
using System;
using System.Collections.Generic;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Xamarin.Essentials;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;
using Project.Models.ResponseModels.LinkedAccount;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Mobile.Enums;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class LinkAccountPage : ContentPage
    {
        public LinkAccountPage()
        {
            InitializeComponent();
        }
        public LinkAccountPage(LinkedAccountModel model)
        {
            InitializeComponent();
            BindingContext = model;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The cast requires BindingContext to be a LinkedAccountModel and throws if it is any
            // other type.
            LinkedAccountModel model = (LinkedAccountModel)BindingContext;
            ResponseModelStatus linkedAccountsResponse = await Services.DataService.RefreshLinkedAccountsAsync();

            // On any other status the model keeps the list it already had.
            if (linkedAccountsResponse.Status == RequestStatus.OK)
            {
                model.LinkedAccounts = (List<ResponseModelLinkedAccount>)linkedAccountsResponse.Message;
            }
        }

        protected override async void OnDisappearing()
        {
            // Signs out of both clients every time the page disappears, including when another
            // page is pushed over it.
            FacebookLogout();
            GoogleLogout();
            CrossFacebookClient.Current.OnUserData -= OnFacebookUserData;
            CrossFacebookClient.Current.OnLogout -= OnLogout;
            CrossGoogleClient.Current.OnLogin -= OnLogin;
            CrossGoogleClient.Current.OnLogout -= OnGoogleLogout;

            // The homepage reload is awaited before base.OnDisappearing runs and before the
            // binding context is cleared.
            await AdditionMethods.LoadHomepage();

            base.OnDisappearing();
            DisposeBindingContext();
        }

        protected void DisposeBindingContext()
        {
            BindingContext = null;
        }

        void FacebookLogout() => CrossFacebookClient.Current.Logout();

        void GoogleLogout() => CrossGoogleClient.Current.Logout();

        // The page's own handlers for the sign-in clients; OnDisappearing removes them.
        void OnFacebookUserData(object sender, FBEventArgs<string> e)
        {
        }

        void OnLogout(object sender, FBEventArgs<bool> e)
        {
        }

        void OnLogin(object sender, GoogleClientResultEventArgs<Plugin.GoogleClient.Shared.GoogleUser> e)
        {
        }

        void OnGoogleLogout(object sender, EventArgs e)
        {
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
