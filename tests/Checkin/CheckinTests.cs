using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Backend;
using Mobile;
using Mobile.Models;
using Mobile.ViewModels.PageModels;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.PopupAutocomplete;
using Mobile.Views.ViewPages.QRcode;
using Newtonsoft.Json;
using Project.Models.Enums_;
using Project.Models.Models;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Checkin
{
    /// <summary>
    /// Check-in to a place (M13a), the place and explore models (M13b) and the remaining screens (M13c).
    /// </summary>
    public class CheckinTests
    {
        /// <summary>Signs the stored user in for the session and opens the check-in of a place as a modal.</summary>
        static (ConfirmCheckin, Mobile.App) OpenCheckin(StoredUser user)
        {
            var app = new Mobile.App();
            Application.Current = app;
            Mobile.DataService.Settings.CurrentUser = new LocalUserDataModel { UserId = user.UserId };
            var place = new PlaceDto { Id = 7, Name = "Falls", Address = new PlaceAddress { Street = "1 Main St", City = "Springfield", State = "IL", Zip = "62701" } };
            var page = new ConfirmCheckin(place);
            app.MainPage.Navigation.PushModalAsync(page).Wait();
            return (page, app);
        }

        [Fact]
        public void Checkin_shows_the_place_adds_the_membership_closes_and_reports_success()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser());
            var (page, app) = OpenCheckin(user);
            var model = (ConfirmModel)page.BindingContext;

            Assert.Equal("Falls", model.PlaceName);
            Assert.Equal("1 Main St, Springfield, IL 62701", model.Address);
            model.CheckinCommand.Execute(null);

            Assert.True(Host.Saw("[progress] hidden"));
            Assert.Equal(new[] { 7 }, user.Memberships);
            Assert.Empty(app.MainPage.Navigation.ModalStack);
            Assert.Equal(new[]
            {
                "[progress] Becoming a heliborne member..",
                $"[toast] Heliborne membership has been activated for place-id 7 under user-id {user.UserId}",
                "[progress] hidden",
            }, PlatformStandIn.Shown);
        }

        [Fact]
        public void A_refused_membership_leaves_the_checkin_open_and_hides_progress()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser());
            user.Memberships.Add(7);
            var (page, app) = OpenCheckin(user);

            ((ConfirmModel)page.BindingContext).CheckinCommand.Execute(null);

            Assert.True(Host.Saw("[progress] hidden"));
            Assert.Same(page, app.MainPage.Navigation.ModalStack.Single());
            Assert.DoesNotContain(PlatformStandIn.Shown, s => s.StartsWith("[toast]"));
        }

        [Fact]
        public void Models_hold_what_is_set_on_them()
        {
            var explore = new EploreModel();
            var changed = new List<string>();
            explore.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            explore.Name = "Falls";
            explore.Name = "Falls";
            explore.Id = 3;
            var search = new SearchItemPlaceViewModel { NavigationList = new ObservableCollection<SeachPlaceModel> { new SeachPlaceModel { Id = 1, Name = "Falls" } } };

            Assert.Equal(new[] { "Name", "Id" }, changed);
            Assert.Equal("Falls", typeof(SeachPlaceModel).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(search.NavigationList[0]));
            Assert.Equal("{\"navigationList\":[{}]}", JsonConvert.SerializeObject(search));
            Assert.Same(search.ItemTappedCommand, search.ItemTappedCommand);
        }

        [Fact]
        public void The_remaining_screens_build_show_and_close_and_the_app_merges_its_styles()
        {
            PlatformStandIn.Install();
            var app = new Mobile.App();
            Application.Current = app;
            PopupNavigation.Instance.Clear();
            var contact = new ContactUsView();
            var nav = (Xamarin.Forms.NavigationPage)app.MainPage;
            nav.PushAsync(contact).Wait();

            Assert.IsType<ContactUsViewModel>(contact.BindingContext);
            ((IButtonController)((StackLayout)contact.Content).Children[0]).SendClicked();
            Assert.True(Host.Until(() => nav.CurrentPage != contact));

            nav.PushAsync(new SplashPage()).Wait();
            nav.PushAsync(new LoginWithSocialMediaPage()).Wait();
            PopupNavigation.Instance.PushAsync(new AutocompletePopupPage(new List<string> { "PH" }, "Country", v => { }, () => { })).Wait();
            PopupNavigation.Instance.PushAsync(new _QR_PopUpPage("code", default(QR_Type), "QR")).Wait();
            Assert.Equal(2, PopupNavigation.Instance.PopupStack.Count);
            PopupNavigation.Instance.Clear();

            var merged = app.Resources.MergedDictionaries.ToList();
            Assert.IsType<Styles>(merged[0]);
            Assert.IsType<Mobile.Themes.LightTheme>(merged[1]);
        }
    }
}
