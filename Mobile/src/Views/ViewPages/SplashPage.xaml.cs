/*
 * Shows the splash screen by loading the page's XAML layout, with no other logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage : ContentPage
    {
        public SplashPage()
        {
            InitializeComponent();
        }

        public async void CloseSplashPage()
        {
        }
    }
}
