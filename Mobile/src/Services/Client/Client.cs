using System;
using System.Threading.Tasks;
using Mobile.API;
using Mobile.Helpers;
using Model.Resources.Entities;
using Xamarin.Forms;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Mobile.Services.Client
{
    /// <summary>
    /// The web portal's addresses, all under the app's backend base URL, and the search and scan
    /// state its pages share.
    /// </summary>
    public static class Client
    {
        /// <summary>
        /// The last search query of three or more characters.
        /// </summary>
        public static string searchText { get; set; }

        /// <summary>
        /// The backend base URL (no trailing slash).
        /// </summary>
        public static string BaseUrl => ApplicationSettings.APIEndpointUrl;

        /// <summary>
        /// Path of the web portal under <see cref="BaseUrl"/>.
        /// </summary>
        public static string WebsiteUrl => "/web";

        /// <summary>
        /// Path of the app's pages under the web portal.
        /// </summary>
        public static string AppDir => "/app";

        /// <summary>
        /// Path of a place's check-in page; "{Guid}" stands for the place guid.
        /// </summary>
        public static string CheckInApi => "/checkin/{Guid}";

        /// <summary>
        /// The query that names the device to a portal page.
        /// </summary>
        public static string GetPostsUrlAppend(string imei)
        {
            return $"?imei={imei}";
        }

        /// <summary>
        /// The portal's sign-in address that opens url once the user is signed in.
        /// </summary>
        public static string GetWebLoginUrl(string url)
        {
            return $"{BaseUrl}{WebsiteUrl}/login?returnUrl={Uri.EscapeDataString(url)}";
        }

        /// <summary>
        /// The portal's search page of that name (Explore, Categories, PlaceSearch) for searchText, through the sign-in address.
        /// </summary>
        public static string GetSearchPageUrl(string page)
        {
            return GetWebLoginUrl($"{BaseUrl}{WebsiteUrl}{AppDir}/Main/{page}?q={Uri.EscapeDataString(searchText ?? "")}");
        }

        /// <summary>
        /// The device values the portal pages are given.
        /// </summary>
        public static LoadCSS GetLoadCss()
        {
            return new LoadCSS { Imei = App.DeviceId };
        }

        /// <summary>
        /// Opens the QR scanner; callbackParams come from the page that asked for the scan.
        /// </summary>
        public static Task OnScanQRCodeTapped(string callbackParams = null)
        {
            var scanPage = new ZXingScannerPage();
            RecordVisitOnScan(scanPage);
            return CustomPopupNavigation.Instance.PushAsync(scanPage, true);
        }

        /// <summary>
        /// The first code scanPage reads is a place guid: it is recorded as a visit, then the scanner closes.
        /// </summary>
        public static void RecordVisitOnScan(ZXingScannerPage scanPage)
        {
            Action<Result> onScan = null;
            onScan = result =>
            {
                scanPage.OnScanResult -= onScan;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await new UserPlaceVisit().AddUserPlaceVisit(result.Text);
                    await Application.Current.MainPage.Navigation.PopModalAsync(true);
                });
            };
            scanPage.OnScanResult += onScan;
        }
    }
}
