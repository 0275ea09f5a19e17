using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile.Views.ViewPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginWithSocialMediaPage : ContentPage
    {
        /// <summary>
        /// Code-behind that only loads the page's compiled XAML layout and adds no logic of its
        /// own.
        /// </summary>
        public LoginWithSocialMediaPage()
        {
            InitializeComponent();
        }
    }
}
