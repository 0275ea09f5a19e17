using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// Alerts shown over the current main page, and the platform's loading indicator.
    /// </summary>
    public static class DialogService
    {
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
        /// Shows the platform's loading indicator with the given message, until HideLoading.
        /// </summary>
        public static Task ShowLoading(string message)
        {
            Stubs.PlatformStandIn.Show("progress", message);
            return Task.CompletedTask;
        }

        public static Task HideLoading()
        {
            Stubs.PlatformStandIn.Show("progress", "hidden");
            return Task.CompletedTask;
        }
    }
}
