/*
 * Code-behind for a popup page shown through Rg.Plugins.Popup. Its constructor takes a code, a QR
 * type and a title, then builds the XAML layout. Leaving the popup runs only the base disappearing
 * logic.
 */
using Mobile.Helpers;
using Mobile.Resources;
using Project.Models.Enums_;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Mobile.Views.ViewPages.QRcode
{
    public partial class _QR_PopUpPage : PopupPage
    {
        public _QR_PopUpPage(string code, QR_Type type, string title)
        {
            InitializeComponent();
        }

        protected override async void OnDisappearing()
        {
            // Calling the base handler keeps the popup library's own disappearing behaviour in
            // place.
            base.OnDisappearing();
        }

        protected void DisposeBindingContext()
        {

        }

        #region events
        private void Button_Close(object sender, System.EventArgs e)
        {

        }
        #endregion
    }
}
