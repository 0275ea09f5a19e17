/*
 * Shows one linked account, bound to an AccountViewModel built from a guid, and opens that
 * account's link in the platform handler. The save and delete buttons are hidden in view-only
 * mode, and the view model is disposed when the page disappears.
 */
using System;
using Mobile.API;
using Mobile.Dependencies;
using Project.Models.Enums;
using Project.Models.Models.UserModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountDetailPage : ContentPage
	{
		/// <summary>
		/// This property can only be set; each assignment replaces the binding context with a new
		/// view model for that guid.
		/// </summary>
		string guid
		{
			set
			{
                this.BindingContext = new AccountViewModel(value);
			}
		}
        public AccountDetailPage(string guid, bool viewOnly = false)
		{
			InitializeComponent ();

            this.guid = guid;
            btnSave.IsVisible = btnDelete.IsVisible = !viewOnly;
        }

        protected override void OnAppearing()
        {
            
        }

        protected override void OnDisappearing()
        {
            DisposeBindingContext();
        }
        protected void DisposeBindingContext()
        {
            if (BindingContext is AccountViewModel model && model != null)
                model.Dispose();
        }

        protected void GoBack(object sender, EventArgs e)
        {
            // The page pops only while an AccountViewModel is bound.
            if (BindingContext is AccountViewModel model && model != null)
                Navigation.PopAsync();
        }
        protected void Edit(object sender, EventArgs e)
        {
            if (BindingContext is AccountViewModel model && model != null)
            {
                //Validate valid url
                // A link without a scheme is taken as https; an account without one has no link.
                string url = model.URL;
                if (model.URL?.Contains("://") == false)
                    url = $"https://{model.URL}";

                //EMail account input
                if (model.AccountType == UserLinkedAccountTypeEnums.EMail)
                    url = $"mailto:{model.Username}";

                else if (model.AccountType == UserLinkedAccountTypeEnums.Phone)
                    url = $"tel:{model.Username}";

                // By this point, email and phone accounts have replaced the link with a mailto: or
                // tel: address built from the username, so the scheme decides which app opens it.
                Uri uri = new Uri(url);

                // OpenUri hands the URI to the platform, which chooses the browser, the mail app
                // or the dialer.
                Device.OpenUri(uri);
            }
        }
    }
}
