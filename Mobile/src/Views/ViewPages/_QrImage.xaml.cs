/*
 * Page that shows a QR image for the given code and type through a _QrImageViewModel.
 */
using Project.Models.Enums_;
using ZXing;
using ZXing.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _QrImage : ContentPage
    {
        public _QrImage(string code, QR_Type type)
        {
            InitializeComponent();

            // The code and type are passed to the view model unchanged.
            this.BindingContext = new _QrImageViewModel(code, type);
        }

        protected override void OnDisappearing()
        {
            // The view model is disposed each time the page disappears.
            DisposeBindingContext();
        }
        protected void DisposeBindingContext()
        {
            if (BindingContext is _QrImageViewModel model && model != null)
                model.Dispose();
        }
    }
}
