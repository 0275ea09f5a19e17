/*
 * Exercises QR scanning, QR image generation, the nearby-destination flow with check-in, refused
 * GPS, the tap-animation grid and the tab-bar profile flags. The scan test points the
 * MOBILE_QR_IMAGE environment variable at a generated image, and location is set through
 * MOBILE_POSITION. xUnit creates a new instance for each test and disposes it afterwards, so
 * Dispose clears both variables and the static UserProfileViewModel between tests. Start installs
 * a bare Application with a blank main page, and PumpBriefly is used when a check is that
 * something did not happen.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mobile.Controls;
using Mobile.Helpers;
using Mobile.Views;
using Mobile.Views.ViewPages;
using Project.Models.Models;
using Syncfusion.XForms.TabView;
using Tests.Support;
using Xamarin.Forms;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;
using Client = Mobile.Services.Client.Client;
using NavigationPage = Mobile.Views.ViewPages.NavigationPage;

namespace Tests.Qr
{
    /// <summary>
    /// QR scanning and images, destinations near me, GPS, the tap grid and the tab bar.
    /// </summary>
    public class QrTests : IDisposable
    {
        private static Application Start()
        {
            var app = new Application { MainPage = new ContentPage() };
            Application.Current = app;
            return app;
        }

        private static void PumpBriefly()
        {
            // Sleeping first gives background work time to post to the main thread before that
            // work is drained once.
            System.Threading.Thread.Sleep(300);
            Stubs.PlatformStandIn.RunPending();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MOBILE_QR_IMAGE", null);
            Environment.SetEnvironmentVariable("MOBILE_POSITION", null);
            Mobile.App.UserProfileViewModel = null;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task A_scanned_place_code_is_recorded_as_a_visit_and_the_scanner_closes(bool fromBaseViewPages)
        {
            using var host = new Host();
            var app = Start();
            // A new Guid as the place id keeps the temporary file name and the expected visit
            // request unique to this run.
            string place = Guid.NewGuid().ToString();
            // The writer returns four bytes per pixel for a 200 by 200 code.
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200 } }.Write(place);
            string path = Path.Combine(Path.GetTempPath(), place + ".pgm");
            // Writes a binary PGM file: a P5 header with width, height and a maximum of 255, then
            // one grey byte per pixel, taken as the first of each pixel's four bytes.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes($"P5 {pixels.Width} {pixels.Height} 255\n").Concat(pixels.Pixels.Where((b, i) => i % 4 == 0)).ToArray());
            Environment.SetEnvironmentVariable("MOBILE_QR_IMAGE", path);

            if (fromBaseViewPages)
                BaseViewPages.ShowQrScanner(null, EventArgs.Empty);
            else
                await Client.OnScanQRCodeTapped("params");
            // Both entry points must leave exactly one modal, the ZXing scanner page.
            var scanner = Assert.IsType<ZXingScannerPage>(app.MainPage.Navigation.ModalStack.Single());
            // SendAppearing stands in for the platform showing the page, which starts reading the
            // image.
            scanner.SendAppearing();

            Assert.True(Host.Until(() => host.Store.Requests.Contains($"GET /api/User/{place}/AddUserVisit")));
            Assert.True(Host.Until(() => app.MainPage.Navigation.ModalStack.Count == 0));
            // Appearing again after the scanner has closed must not record a second visit, so the
            // log must hold exactly one AddUserVisit request.
            scanner.SendAppearing();
            PumpBriefly();
            Assert.Single(host.Store.Requests, r => r.Contains("AddUserVisit"));
        }

        /// <summary>The text of the QR code in an image that is a 32-bit BMP with its rows top down.</summary>
        internal static string Read(ImageSource source)
        {
            // Reads the width at byte 18 and the height at byte 22, negated because a top-down BMP
            // stores a negative height. Pixel data starts at byte 54, after the 14-byte file
            // header and the 40-byte info header, and is decoded as BGRA.
            var stream = new MemoryStream();
            ((StreamImageSource)source).Stream(default).Result.CopyTo(stream);
            byte[] bitmap = stream.ToArray();
            Assert.Equal("BM", Encoding.ASCII.GetString(bitmap, 0, 2));
            int width = BitConverter.ToInt32(bitmap, 18), height = -BitConverter.ToInt32(bitmap, 22);
            return new BarcodeReaderGeneric().Decode(bitmap.Skip(54).ToArray(), width, height, RGBLuminanceSource.BitmapFormat.BGRA32).Text;
        }

        [Fact]
        public void QrImage_shows_the_code_as_a_QR_image_and_frees_it_when_the_page_goes()
        {
            Stubs.PlatformStandIn.Install();
            var page = new _QrImage("place-42", default);
            var model = Assert.IsType<_QrImageViewModel>(page.BindingContext);
            // The image the page shows must decode back to the code it was given. After the page
            // appears and disappears, the view model's QrImage must be null.
            Assert.Equal("place-42", Read(((Image)page.Content).Source));

            page.SendAppearing();
            page.SendDisappearing();
            Assert.Null(model.QrImage);
        }

        /// <summary>
        /// The shared popup stack, read live each time it is used.
        /// </summary>
        static System.Collections.Generic.IReadOnlyList<Rg.Plugins.Popup.Pages.PopupPage> Popups => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;

        [Fact]
        public void From_the_destination_tab_a_place_near_me_is_visited_and_checked_in()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new Backend.StoredUser());
            // A destination queued in the Store with its coordinates, membership 7 and address, a
            // little north of the position set below.
            var falls = new Backend.StoredDestination("Beach&Sea Falls", 1.6, -2.25, 7, "1 Main St", "Springfield", "IL", "62701");
            host.Store.Destinations.Enqueue(falls);
            Environment.SetEnvironmentVariable("MOBILE_POSITION", "1.5,-2.25");
            Mobile.DataService.Settings.CurrentUser = new LocalUserDataModel { UserId = user.UserId };
            var app = new Mobile.App();
            Application.Current = app;
            app.MainPage = new Mobile.AppShell().InitView();
            // Tab 5 of the shell's tab strip holds the destination view that the test searches
            // from.
            TabStrip.Instance.RaiseTabItemTapped(5);
            var tab = (_View_Destination)TabStrip.Instance.Content;
            tab.FindByName<SearchBar>("txtExploreSearch").Text = "beach&sea";

            Host.Press(tab, "Near me");
            Assert.True(Host.Until(() => app.MainPage.Navigation.ModalStack.LastOrDefault() is DestinationListPage));
            var list = (WebView)((DestinationListPage)app.MainPage.Navigation.ModalStack.Last()).Content;
            // The "&" in the search text must be URL-encoded as %26 in the nearby address, after
            // the position's latitude and longitude.
            Assert.Equal(Mobile.ApplicationSettings.APIEndpointUrl + "/api/v4.0/destination/nearby?lat=1.5&lng=-2.25&key=beach%26sea", ((UrlWebViewSource)list.Source).Url);
            string page = null;
            Assert.True(Host.Until(() => (page = list.EvaluateJavaScriptAsync("document.body.innerText").Result)?.Contains("href") == true));
            // The first href in the listing is resolved against the API endpoint, so a relative
            // link becomes absolute before the web view navigates to it.
            var link = new Uri(new Uri(Mobile.ApplicationSettings.APIEndpointUrl), System.Text.RegularExpressions.Regex.Match(page, "href=\"([^\"]+)\"").Groups[1].Value);
            list.EvaluateJavaScriptAsync($"window.location='{link}'");
            Assert.True(Host.Until(() => Popups.LastOrDefault() is DestinationDetailsPopupPage));
            var details = Popups.Last();
            Assert.True(Host.Until(() => details.FindByName<Mobile.CustomRenderers.CustomWebView>("_customWebView").GetPageContent().Result.Contains(falls.Guid)));
            Host.Press(details, "Check in");
            Assert.True(Host.Until(() => Popups.LastOrDefault() is ConfirmCheckin));
            var confirm = Popups.Single();
            // The confirmation shows the name and the street, city, state and postal code joined
            // into one line. Confirming must add membership 7, close every popup and record a
            // visit for the destination's Guid.
            Assert.Equal(new[] { "Beach&Sea Falls", "1 Main St, Springfield, IL 62701" }, confirm.Descendants().OfType<Label>().Select(l => l.Text));
            Host.Press(confirm, "Check in");

            Assert.True(Host.Until(() => user.Memberships.Contains(7) && Popups.Count == 0));
            Assert.Contains($"GET /api/User/{falls.Guid}/AddUserVisit", host.Store.Requests);
        }

        [Fact]
        public async Task A_destination_the_backend_does_not_know_or_a_page_that_is_not_JSON_opens_nothing()
        {
            using var host = new Host();
            Start();
            var details = new DestinationDetailsPopupPage("unknown");
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(details);
            var web = details.FindByName<Mobile.CustomRenderers.CustomWebView>("_customWebView");
            // Details for an id the backend does not know still load a page that contains
            // "result", and check-in there must open nothing.
            Assert.True(Host.Until(() => web.GetPageContent().Result.Contains("result")));

            Host.Press(details, "Check in");
            await new Mobile.Services.Controllers.APIControllers.PlacesController().CheckInRoute("unknown");
            // The web view is then pointed at an HTML portal page, so the second check-in sees
            // content that is not JSON.
            web.Source = Mobile.ApplicationSettings.APIEndpointUrl + "/web/app/Main/Explore?q=";
            Assert.True(Host.Until(() => web.GetPageContent().Result.StartsWith("<html>")));
            Host.Press(details, "Check in");
            PumpBriefly();

            // The details popup must remain alone on the stack, and the log must hold exactly one
            // AddUserVisit request in total.
            Assert.Same(details, Popups.Single());
            Assert.Single(host.Store.Requests, r => r.Contains("AddUserVisit"));
        }

        [Fact]
        public async Task A_refused_location_gives_null_and_opens_nothing()
        {
            using var host = new Host();
            var app = Start();
            // The "denied" position stands for a refused location: GetLocation must give null, and
            // a destination search must then open no modal and send no nearby request.
            Environment.SetEnvironmentVariable("MOBILE_POSITION", "denied");

            Assert.Null(await new GpsLocation().GetLocation());
            BaseViewPages.SearchByDestination("beach");
            PumpBriefly();

            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.DoesNotContain(host.Store.Requests, r => r.Contains("nearby"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TapAnimationGrid_scales_runs_its_command_disabled_and_drops_taps_while_disabled(bool enabled)
        {
            Stubs.PlatformStandIn.Install();
            var grid = new TapAnimationGrid { IsEnabled = enabled, CommandParameter = "p" };
            object ran = null;
            bool? enabledWhileRunning = null;
            grid.Command = new Command(p => { ran = p; enabledWhileRunning = grid.IsEnabled; });
            double largest = 1;
            // Tracks the largest Scale seen through property changes, because the animation ends
            // back at 1.
            grid.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(VisualElement.Scale)) largest = Math.Max(largest, grid.Scale); };

            ((TapGestureRecognizer)grid.GestureRecognizers.Single()).SendTapped(grid);

            // In the disabled case this returns at once; PumpBriefly then leaves time for a late
            // command to show up.
            Assert.True(Host.Until(() => ran != null || !enabled));
            PumpBriefly();
            Assert.Equal(enabled, ran != null);
            if (!enabled)
                return;
            Assert.Equal("p", ran);
            // The command must run with CommandParameter while the grid is disabled. Afterwards
            // the grid is enabled again, its peak scale is 1.05 to three decimal places, and its
            // scale is back at 1.
            Assert.Equal(false, enabledWhileRunning);
            Assert.True(grid.IsEnabled);
            Assert.Equal(1.05, largest, 3);
            Assert.Equal(1, grid.Scale);
        }

        /// <summary>
        /// Rows: tab 0 sets no flag; tab 1 sets only HasTopInfo; tab 2 sets swipe-left, down info
        /// and ShowSwipe; tab 3 sets the same with swipe-right instead. ShowInfo is true in every
        /// row.
        /// </summary>
        [Theory]
        [InlineData(0, false, false, false, false, false)]
        [InlineData(1, true, false, false, false, false)]
        [InlineData(2, false, true, false, true, true)]
        [InlineData(3, false, false, true, true, true)]
        public void A_tab_tap_sets_the_profile_flags(int index, bool top, bool left, bool right, bool down, bool swipe)
        {
            Stubs.PlatformStandIn.Install();
            Xamarin.Forms.Application.Current = new Mobile.App();
            var page = new NavigationPage(2);
            var tabs = page.FindByName<SfTabView>("tabView");
            // The page constructor's argument selects tab 2 at the start.
            Assert.Equal(2, tabs.SelectedIndex);
            // This first tap happens while no UserProfileViewModel is installed, and it must not
            // fail.
            tabs.RaiseTabItemTapped(index);

            var profile = new UserProfileViewModel();
            Mobile.App.UserProfileViewModel = profile;
            tabs.RaiseTabItemTapped(index);

            Assert.Equal((top, left, right, down, swipe, true), (profile.HasTopInfo, profile.HasSwipeLeft, profile.HasSwipeRight, profile.HasDownInfo, profile.ShowSwipe, profile.ShowInfo));
        }
    }
}
