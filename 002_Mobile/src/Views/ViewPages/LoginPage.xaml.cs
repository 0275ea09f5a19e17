using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // Only builds the XAML layout.
            InitializeComponent();
        }
    }
}
