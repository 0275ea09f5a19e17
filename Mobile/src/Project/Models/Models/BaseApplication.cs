using Xamarin.Forms;

namespace Project.Models.Models
{
    /// <summary>
    /// Application-level page switching.
    /// </summary>
    public class BaseApplication
    {
        /// <summary>
        /// Makes the login page the app's main page.
        /// </summary>
        public void SetLoginPage()
        {
            Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new Mobile.Views.ViewPages.LoginPage { BindingContext = new Mobile.ViewModels.PageModels.LoginViewModel() });
        }
    }
}
