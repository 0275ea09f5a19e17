using Mobile;
using Mobile.Dependencies;

namespace Project.Models.Mappings
{
    /// <summary>
    /// Helpers called on Device.RuntimePlatform: the address splitter, progress and snackbar messages.
    /// </summary>
    public static class PlatformExtensions
    {
        /// <summary>
        /// The text put between the parts of an address.
        /// </summary>
        public static string Splitter(this string platform)
        {
            return ", ";
        }

        /// <summary>
        /// Shows the platform's progress indicator with text, until HideProgressBar.
        /// </summary>
        public static void ShowProgressBar(this string platform, string text)
        {
            _ = DialogService.ShowLoading(text);
        }

        public static void HideProgressBar(this string platform)
        {
            _ = DialogService.HideLoading();
        }

        /// <summary>
        /// Shows text briefly at the bottom of the screen.
        /// </summary>
        public static void ShowSnackBar(this string platform, string text)
        {
            App.ShowToastNotification(text, ToastPosition.Bottom, false);
        }
    }
}
