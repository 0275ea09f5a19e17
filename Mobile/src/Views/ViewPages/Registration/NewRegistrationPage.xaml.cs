/*
 * Code-behind for a registration page. Its constructor builds the XAML layout and then sets the
 * close button's image from an embedded resource. The other members are handlers that the XAML
 * wires up.
 */
using System;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using Mobile.Resources;
using Mobile.Services;
using Mobile.Views.ViewPages;
using Mobile.Helpers;
using Project.Models.Misc;
using Project.Models.Enums_;

namespace Mobile.Views.ViewPages.Registration
{
    public partial class NewRegistrationPage : ContentPage
    {
        public NewRegistrationPage()
        {
            #region InitializeComponent()

            // This call must run first, because it creates ButtonImageClose and the other named
            // controls. Touching them earlier would hit a null reference.
            InitializeComponent();

            #endregion

            #region btn close
            // The close icon is set in code through the helper that turns a resource file name
            // into an image source.
            ButtonImageClose.Source = HelperXamarin.MyImageSource_FromResourcePath("cross2.png");
            #endregion

        }

        protected override void OnDisappearing()
        {
        }

        protected void DisposeBindingContext()
        {

        }

        #region events

        private void Button_Close(object sender, EventArgs e)
        {

        }

        private async void Goto_Terms(object sender, EventArgs e)
        {

        }


        private async void Goto_Privacy(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
