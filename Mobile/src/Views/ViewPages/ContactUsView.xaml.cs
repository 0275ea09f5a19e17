/*
 * Contact page that closes by popping itself off the navigation stack. When it disappears, it
 * disposes its ContactUsViewModel.
 */
using System;
using Mobile.API;
using Mobile.Dependencies;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsView : ContentPage
    {
        public ContactUsView()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            DisposeBindingContext();
        }
        protected void DisposeBindingContext()
        {
            // A null binding context, or one of any other type, is left alone.
            if (BindingContext is ContactUsViewModel model && model != null)
                model.Dispose();
        }

        void Button_Close(object sender, EventArgs e) => Navigation.PopAsync();

    }
}
