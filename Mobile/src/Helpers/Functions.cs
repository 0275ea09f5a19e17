/*
 * Offers an app update by alert on the current main page, then opens the app's store listing
 * unless an optional update is declined.
 */
using Plugin.LatestVersion;
using Xamarin.Forms;

namespace Mobile.Helpers
{
    public static class Functions
    {
        /// <summary>
        /// Offers the app's update; isMandatory holds "1" for a required update, "0" otherwise.
        /// </summary>
        public static async void VersionUpdate(Value isMandatory)
        {
            Page page = Application.Current.MainPage;
            // Any text but "1", including null, takes the optional path.
            if (isMandatory.Text == "1")
                await page.DisplayAlert("Update required", "Please update the app to continue.", "Update");
            else if (!await page.DisplayAlert("Update available", "A new version of the app is available.", "Update", "Later"))
                return;
            await CrossLatestVersion.Current.OpenAppInStore();
        }
    }
}
