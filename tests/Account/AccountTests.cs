/*
 * Tests drive the Mobile app's account pages against a Host whose Store holds users, linked
 * accounts and video qualities and logs the requests it receives. Each test builds a fresh
 * Mobile.App and clears the popup stack, which PopupNavigation.Instance keeps for the whole
 * process. It then runs view-model commands or sends taps, completions and scripts through the
 * Xamarin.Forms controller interfaces. It checks the outcome in host.Store, in the navigation and
 * popup stacks, and in the lines PlatformStandIn.Shown collects, such as "[alert] ..." and "[open]
 * ...". MOBILE_* environment variables are process-wide, so the tests that set one clear it again.
 */
using System;
using System.IO;
using System.Linq;
using Backend;
using Mobile.DataService;
using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.AccountPages;
using Project.Models.Models;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace Tests.Account
{
    /// <summary>Account details, linked account, user details and upload pages.</summary>
    public class AccountTests
    {
        /// <summary>
        /// The page is passed as a factory so it is built only after the new app exists. Its web
        /// views then take that app's implicit WebView style, which carries the web engine.
        /// </summary>
        static NavigationPage Show(Func<Page> page)
        {
            var app = new Mobile.App();
            Application.Current = app;
            // PopupNavigation.Instance is one static stack, so popups left open by an earlier test
            // would otherwise still count here.
            PopupNavigation.Instance.Clear();
            var nav = new NavigationPage(page());
            app.MainPage = nav;
            return nav;
        }

        /// <summary>The account page of a user signed in on this device (kept in the local store), opened by Settings' Profile.</summary>
        static AccountDetailViewModel AccountPage(Host host, bool knownUser = true)
        {
            // With knownUser false, no user is added to host.Store and the local record gets id
            // 99. The wait below then looks only for the view model, since FullName may never be
            // set.
            int id = knownUser ? host.Store.AddUser(new StoredUser { FirstName = "Ana", LastName = "Cruz", TouristId = "T1", Age = 30 }).UserId : 99;
            var local = new UserDataService();
            // The local store is set up and the signed-in user is written, both waited on, before
            // the app and the Settings page exist. This lets the Profile command find that user.
            local.Init().Wait();
            local.AddNewUser(new LocalUserDataModel { UserLoginId = id, UserId = id }).Wait();
            Application.Current = new Mobile.App();
            PopupNavigation.Instance.Clear();
            ((SettingsViewModel)new SettingsPage().Content.BindingContext).GotoProfileCommand.Execute(null);
            // Profile navigates through Mobile.App.Navigator. For a known user the wait also needs
            // FullName, so the page's data has arrived before the test reads it.
            Assert.True(Host.Until(() => Mobile.App.Navigator.CurrentPage.BindingContext is AccountDetailViewModel m && (m.FullName != null || !knownUser)));
            return (AccountDetailViewModel)Mobile.App.Navigator.CurrentPage.BindingContext;
        }

        /// <summary>
        /// Matches by prefix, so "[alert] Error: " accepts an error alert with any message after
        /// it.
        /// </summary>
        static bool Saw(string line) => PlatformStandIn.Shown.Any(s => s.StartsWith(line));

        /// <summary>
        /// SendClicked raises Clicked and runs the button's Command, as a tap would.
        /// </summary>
        static void Click(View button) => ((IButtonController)button).SendClicked();

        [Fact]
        public void Account_page_loads_the_user_saves_the_edited_details_and_shows_an_uploaded_picture()
        {
            using var host = new Host();
            // The photo chosen for upload is this temp file of three bytes, 1, 2, 3; the last
            // assertion finds them in the stored user.
            Environment.SetEnvironmentVariable("MOBILE_PHOTO_FILE", Photo());
            var model = AccountPage(host);
            Assert.Equal("Tourist ID# T1", model.DisplayTouristId);

            model.Country = "Japan";
            model.SaveCommand.Execute(null);
            // Saving turns the buttons off at once; they come back on only when the save has
            // finished, which the next line waits for.
            Assert.False(model.AreButtonsEnabled);
            Assert.True(Host.Until(() => model.AreButtonsEnabled));
            var saved = host.Store.Users.Values.Single();
            // Only Country was edited, so the names and age must come back as the store's user had
            // them.
            Assert.Equal(("Ana", "Cruz", 30, "Japan"), (saved.FirstName, saved.LastName, saved.Age, saved.Country));

            model.UploadImageCommand.Execute(null);
            // The profile picture is the first child of the stack inside the scroll view of the
            // account page.
            var picture = (Image)((StackLayout)((ScrollView)((ContentPage)Mobile.App.Navigator.CurrentPage).Content).Content).Children[0];
            Assert.True(Host.Until(() => ((UriImageSource)picture.Source).Uri.AbsolutePath == saved.PicturePath));
            Assert.True(Host.Until(() => Saw("[alert] Info: Profile picture uploaded!")));
            // Cleared before the final check, so no later test picks up this photo file.
            Environment.SetEnvironmentVariable("MOBILE_PHOTO_FILE", null);
            Assert.Equal(new byte[] { 1, 2, 3 }, saved.Picture);
        }

        static string Photo()
        {
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
            return photo;
        }

        /// <summary>
        /// Online but with no known user, an error alert is expected, matched by its prefix.
        /// Offline with a known user, the no-connection alert is expected.
        /// </summary>
        [Theory]
        [InlineData(true, false, "[alert] Error: ")]
        [InlineData(false, true, "[alert] Oops: No Internet Connection.")]
        public void Upload_picture_tells_the_outcome(bool online, bool knownUser, string shown)
        {
            using var host = new Host(online);
            Environment.SetEnvironmentVariable("MOBILE_PHOTO_FILE", Photo());
            var model = AccountPage(host, knownUser);

            model.UploadImageCommand.Execute(null);

            Assert.True(Host.Until(() => Saw(shown)));
            Environment.SetEnvironmentVariable("MOBILE_PHOTO_FILE", null);
            // Whatever the outcome, no popup may stay on the shared stack.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void Country_look_up_fills_the_entry_and_buttons_open_picture_and_QR()
        {
            using var host = new Host();
            var model = AccountPage(host);
            var page = (Mobile.AccountDetailPage)Mobile.App.Navigator.CurrentPage;

            model.CountriesPopupCommand.Execute(null);
            // The countries popup is the only one on the stack; its content is a stack of a search
            // entry and a list.
            Assert.True(Host.Until(() => PopupNavigation.Instance.PopupStack.Count == 1));
            Assert.Equal("Japan", page._countryEntry.Text);
            var popup = ((StackLayout)PopupNavigation.Instance.PopupStack[0].Content).Children;
            ((Entry)popup[0]).Text = "phi";
            var list = (ListView)popup[1];
            Assert.True(Host.Until(() => list.ItemsSource?.Cast<string>().SequenceEqual(new[] { "Philippines" }) == true));
            list.SelectedItem = "Philippines";
            // Choosing an item must both set the model's Country and close the popup.
            Assert.True(Host.Until(() => model.Country == "Philippines" && PopupNavigation.Instance.PopupStack.Count == 0));

            model.ShowProfilePicCommand.Execute(null);
            var pic = Assert.IsType<ProfilePicPopup>(PopupNavigation.Instance.PopupStack.Single());
            // The first button of the picture popup closes it.
            Click(((StackLayout)pic.Content).Children.OfType<Button>().First());
            Assert.True(Host.Until(() => PopupNavigation.Instance.PopupStack.Count == 0));

            model.QRCodeCommand.Execute(null);
            // The QR command opens the scanner as a modal page over the app's main page.
            Assert.True(Host.Until(() => Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() is ZXing.Net.Mobile.Forms.ZXingScannerPage));
        }

        [Fact]
        public void Logout_deletes_the_stored_user_and_shows_the_login_page()
        {
            using var host = new Host();
            var model = AccountPage(host);

            model.LogoutCommand.Execute(null);

            // Logout replaces the main page with a navigation page whose current page is a
            // LoginPage bound to a LoginViewModel.
            Assert.True(Host.Until(() => (Application.Current.MainPage as NavigationPage)?.CurrentPage is LoginPage { BindingContext: Mobile.ViewModels.PageModels.LoginViewModel }));
            // The local user record written by AccountPage must be gone.
            Assert.Empty(UserData.Instance.GetAllUserData.Result);
        }

        [Theory]
        [InlineData("FACEBOOK", "facebook.com/ana", "https://facebook.com/ana")]
        [InlineData("GOOGLE", "https://google.com/ana", "https://google.com/ana")]
        [InlineData("FACEBOOK", "http://facebook.com/ana", "http://facebook.com/ana")]
        [InlineData("EMAIL", null, "mailto:ana@mail.test")]
        [InlineData("Phone", null, "tel:0917")]
        public void Linked_account_Edit_opens_its_address(string type, string site, string opened)
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser());
            user.LinkedAccounts.Add(new StoredLinkedAccount { account_id = "g1", AccountType = type, site = site, LinkNameOrEmail = type == "Phone" ? "0917" : "ana@mail.test" });
            // The page is opened view-only for the linked account "g1" added just above.
            var page = (AccountDetailPage)Show(() => new AccountDetailPage("g1", viewOnly: true)).RootPage;
            var buttons = ((StackLayout)page.Content).Children.Cast<Button>().ToList();
            // In view-only mode the third and fourth buttons are hidden.
            Assert.False(buttons[2].IsVisible || buttons[3].IsVisible);

            // URL is filled in from the server. Clicking before it arrives would have no address
            // to open.
            Assert.True(Host.Until(() => ((AccountViewModel)page.BindingContext).URL != null));
            Click(buttons[1]);

            // OpenUriAction shows the address as "[open] " plus the URI, and it must be the latest
            // line shown.
            Assert.Equal("[open] " + opened, PlatformStandIn.Shown.Last());
        }

        /// <summary>
        /// A membership name makes a new user's page ("New User"). Otherwise viewOnly chooses "User
        /// Details" over "Edit User".
        /// </summary>
        [Theory]
        [InlineData("club", false, "New User")]
        [InlineData(null, true, "User Details")]
        [InlineData(null, false, "Edit User")]
        public void Details_page_title(string membershipName, bool viewOnly, string title)
        {
            // MembershipStorageName is static, so it is reset after the check to keep other tests
            // from seeing it.
            Mobile.Services.DataService.MembershipStorageName = membershipName;
            Assert.Equal(title, new DetailsPage("g1", viewOnly).Title);
            Mobile.Services.DataService.MembershipStorageName = null;
        }

        [Fact]
        public void Details_page_moves_focus_and_shows_the_downloaded_membership_QR()
        {
            using var host = new Host();
            var nav = Show(() => new DetailsPage("g1"));
            var page = (DetailsPage)nav.RootPage;
            ((IPageController)page).SendAppearing();
            var focused = false;
            // Completing the FullName entry must ask for focus on DateOfBirth.
            page.FindByName<Entry>("DateOfBirth").FocusChangeRequested += (s, e) => focused = e.Focus;
            ((IEntryController)page.FindByName<Entry>("FullName")).SendCompleted();
            Assert.True(focused);

            page.FindByName<MembershipNumberView>("MembershipNumber").Text = "M-100";
            // The last button of the page's stack shows the membership number as a QR code.
            Click(((StackLayout)page.Content).Children.OfType<Button>().Last());

            Assert.True(Host.Until(() => nav.CurrentPage is QR));
            var shown = ((StackLayout)((QR)nav.CurrentPage).Content).Children;
            Assert.True(shown[0].IsVisible);
            // The image is decoded back to the number typed in, and the label under it shows the
            // same number.
            Assert.Equal("M-100", Tests.Qr.QrTests.Read(((Image)shown[0]).Source));
            Assert.Equal("M-100", ((Label)shown[1]).Text);
        }

        [Theory]
        [InlineData("https://vimeo.com/123", "GET /vimeo/video/123/config", "/videos/vimeo/123/720p.mp4")]
        [InlineData("https://www.youtube.com/watch?v=abc&t=5", "GET /youtube/get_video_info?video_id=abc", "/videos/youtube/abc/720p.mp4")]
        public void Upload_page_asks_video_qualities_instead_of_loading_the_link(string link, string asked, string played)
        {
            using var host = new Host();
            // Both links share one list of qualities, 720p and 360p; the first one is the one
            // played.
            host.Store.Videos["vimeo/123"] = host.Store.Videos["youtube/abc"] = new[] { "720p", "360p" };
            var uploads = (UserUploadPage)Show(() => new UserUploadPage(Mobile.ApplicationSettings.APIEndpointUrl + "/uploads")).RootPage;
            var page = new AddUpdateUserUploadPage(uploads, link);
            // The upload page is pushed straight onto the popup stack, which parents it to the app
            // and sends Appearing.
            PopupNavigation.Instance.PushAsync(page);
            var loaded = new System.Collections.Generic.List<string>();
            ((StackLayout)page.Content).Children.OfType<WebView>().Single().Navigated += (s, e) => loaded.Add(e.Url);

            // A video link is not loaded as it is. The page asks for the qualities (the request in
            // asked) and the web view loads only the 720p file.
            Assert.True(Host.Until(() => loaded.Count == 1));
            Assert.EndsWith(played, loaded[0]);
            Assert.True(Saw("[alert] Quality: 720p | 360p"));
            // Tapping the page's second child asks for the qualities again, so the same request is
            // logged twice.
            Click(((StackLayout)page.Content).Children[1]);
            Assert.True(Host.Until(() => host.Store.Requests.Count(r => r == asked) == 2));
        }

        [Fact]
        public void Upload_list_redirect_opens_the_record_and_its_buttons_work()
        {
            using var host = new Host();
            var nav = Show(() => new ContentPage());
            string url = Mobile.ApplicationSettings.APIEndpointUrl + "/uploads";
            var uploads = new UserUploadPage(url);
            nav.PushAsync(uploads);
            var list = new _UserUploadList(uploads, url + "/list", new global::Models.OBJA_USER_UPLOAD_REPORT { idDeclaration = 7 });
            ((StackLayout)uploads.Content).Children.Add(list);
            var buttons = ((StackLayout)list.Content).Children.OfType<Button>().ToList();
            var web = list.FindByName<WebView>("brwUser");
            int loads = 0;
            web.Navigated += (s, e) => loads++;
            // The list's web view has loaded once, and the upload page itself has requested
            // "/uploads".
            Assert.True(Host.Until(() => loads == 1 && host.Store.Requests.Contains("GET /uploads")));

            // The second button reloads the list, so "/uploads/list" is requested a second time.
            Click(buttons[1]);
            Assert.True(Host.Until(() => host.Store.Requests.Count(r => r == "GET /uploads/list") == 2));

            // The web engine treats this script as a navigation to "xamarin:redirect". The test
            // then expects a new page and a request carrying 7, the idDeclaration given to the
            // list.
            web.Eval("window.location='xamarin:redirect'");
            Assert.True(Host.Until(() => nav.CurrentPage != uploads && host.Store.Requests.Contains("GET /home/navigate/2/7/0")));

            // The first button must bring the upload page back as the current page.
            Click(buttons[0]);
            Assert.True(Host.Until(() => nav.CurrentPage == uploads));
        }
    }
}
