using Project.Models.Models;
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

        /// <summary>
        /// Opened after a password change with its result; the page itself is the same, with its view model.
        /// </summary>
        public LoginPage(ProcessResult result) : this()
        {
            BindingContext = new Mobile.ViewModels.PageModels.LoginViewModel();
        }

        /// <summary>
        /// The view model pushes the forgot-password and register pages on this page's stack.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is Mobile.ViewModels.PageModels.LoginViewModel viewModel)
                viewModel.RootPage = this;
        }
    }
}
