using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// Alerts shown over the current main page, and the loading state.
    /// </summary>
    public static class DialogService
    {
        static string loadingMessage;

        public static Task ShowErrorAlertAsync(string message, string title = null)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        public static Task ShowInformationAsync(string message, string title)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        public static Task ShowErrorAsync(string message, string title)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        public static Task ShowAlertAsync(string message)
        {
            return Application.Current.MainPage.DisplayAlert(null, message, "OK");
        }

        /// <summary>
        /// Marks the app as loading with the given message, until HideLoading.
        /// </summary>
        public static Task ShowLoading(string message)
        {
            loadingMessage = message;
            return Task.CompletedTask;
        }

        public static Task HideLoading()
        {
            loadingMessage = null;
            return Task.CompletedTask;
        }
    }
}
