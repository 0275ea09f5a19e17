using System.Threading.Tasks;
using Mobile.Views;
using Mobile.Views.ViewPages;

namespace Mobile.Business
{
    public static class AdditionMethods
    {
        /// <summary>
        /// Reloads the dashboard into the home web view, as the app's start does.
        /// </summary>
        public static Task LoadHomepage()
        {
            BaseViewPages.LoadWebviewURL(HomeAccountDetail.HomeWebview, $"{Constants.HomeDashboardURL}?deviceId={App.DeviceId}");
            return Task.CompletedTask;
        }
    }
}
