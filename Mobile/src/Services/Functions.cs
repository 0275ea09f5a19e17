using Mobile.Views.ViewPages.AccountPages;
using Xamarin.Forms;

namespace Mobile.Services
{
    /// <summary>
    /// Navigation requested by the app's web pages.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Opens the portal's page of the target screen for the given record over the current page.
        /// </summary>
        public static void OnNavigate(int target, int id, int flag)
        {
            Application.Current.MainPage.Navigation.PushAsync(new UserUploadPage($"{Constants.ExternalAppHomeURL}/navigate/{target}/{id}/{flag}"));
        }
    }
}
