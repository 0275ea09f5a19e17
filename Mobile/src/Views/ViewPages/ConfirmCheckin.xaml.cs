/*
 * Popup that shows a place for a check-in and binds a ConfirmModel built from that place.
 */
using Project.Models.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmCheckin : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ConfirmCheckin(PlaceDto place)
        {
            InitializeComponent();

            this.BindingContext = new ConfirmModel(place);
        }

        protected override void OnDisappearing()
        {
            // The model is disposed each time the popup leaves the screen.
            DisposeBindingContext();
        }
        protected void DisposeBindingContext()
        {
            // A binding context of any other type is not disposed.
            if (BindingContext is ConfirmModel model && model != null)
                model.Dispose();
        }
    }
}
