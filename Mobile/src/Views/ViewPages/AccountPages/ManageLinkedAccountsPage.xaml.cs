/*
 * Lists the user's linked accounts. On each appearance it makes sure a LinkedAccountsViewModel is
 * bound, lets that model refresh, then puts the data service's fresh list into the model's
 * collection. On disappearing it reloads the homepage and clears the binding.
 */
using System;
using System.Collections.Generic;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;
using Project.Models.ResponseModels.LinkedAccount;
using Project.Models.ViewModels.BindableCollections;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class ManageLinkedAccountsPage : ContentPage
    {
        /// <summary>
        /// Setter-only property that writes straight into BindingContext.
        /// </summary>
        private LinkedAccountsViewModel model { set => BindingContext = value; }
        public ManageLinkedAccountsPage()
        {
            InitializeComponent();
            model = new LinkedAccountsViewModel();
        }

        protected override async void OnDisappearing()
        {
            await AdditionMethods.LoadHomepage();

            base.OnDisappearing();
            DisposeBindingContext();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            // OnDisappearing clears BindingContext when a page is pushed over this one, so a page
            // coming back gets a new LinkedAccountsViewModel.
            BindingContext ??= new LinkedAccountsViewModel();
            // This local shadows the setter-only model property.
            LinkedAccountsViewModel model = (LinkedAccountsViewModel)BindingContext;
            await model.RefreshAccounts();
            // A second fetch after the view model's own refresh; when it returns OK, its list
            // replaces LinkedAccountsItemsCollection.
            ResponseModelStatus linkedAccountsResponse =  await Services.DataService.RefreshLinkedAccountsAsync();

            if (linkedAccountsResponse.Status == RequestStatus.OK)
            {
                var items = (List<ResponseModelLinkedAccount>)linkedAccountsResponse.Message;
                // A new collection is built on every appearance, not added to the old one.
                var bc = new RxObservableCollection<ResponseModelLinkedAccount>(items);
                model.LinkedAccountsItemsCollection = bc;
            }
        }

        protected void DisposeBindingContext()
        {
            BindingContext = null;
        }

        private async void Button_Close(Object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
