/*
 * Opens ConfirmCheckin for a fixed place as a popup with a signed-in user, then drives its button
 * or command against the Host's Store. A successful check-in adds the place id to the user's
 * memberships and pops the popup. It also shows, in order, a progress message, a toast and
 * progress hidden. A membership the user already holds is refused, which leaves the popup open
 * with no toast. ContactUsView is pushed onto the app's navigation page and popped by its first
 * child button.
 */
using System.Linq;
using Backend;
using Mobile.Views.ViewPages;
using Project.Models.Models;
using Rg.Plugins.Popup.Services;
using Stubs;
using Tests.Support;
using Xamarin.Forms;
using Xunit;

namespace Tests.Checkin
{
    /// <summary>
    /// Check-in to a place, and the contact-us screen's close button.
    /// </summary>
    public class CheckinTests
    {
        /// <summary>Signs the stored user in for the session and opens the check-in of a place as a popup.</summary>
        static ConfirmCheckin OpenCheckin(StoredUser user)
        {
            // A fresh App is made current before the page is built, and CurrentUser supplies the
            // user id the check-in sends.
            Application.Current = new Mobile.App();
            Mobile.DataService.Settings.CurrentUser = new LocalUserDataModel { UserId = user.UserId };
            var place = new PlaceDto { Id = 7, Name = "Falls", Address = new PlaceAddress { Street = "1 Main St", City = "Springfield", State = "IL", Zip = "62701" } };
            var page = new ConfirmCheckin(place);
            // Clearing the popup stack first means later assertions see only this page.
            PopupNavigation.Instance.Clear();
            PopupNavigation.Instance.PushAsync(page).Wait();
            return page;
        }

        [Fact]
        public void Checkin_shows_the_place_adds_the_membership_closes_and_reports_success()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser());
            var page = OpenCheckin(user);
            var shown = ((StackLayout)page.Content).Children;

            Assert.Equal("Falls", ((Label)shown[0]).Text);
            // The address line joins the street, the city, then the state and zip: "1 Main St,
            // Springfield, IL 62701".
            Assert.Equal("1 Main St, Springfield, IL 62701", ((Label)shown[1]).Text);
            ((IButtonController)shown[2]).SendClicked();

            // Progress being hidden marks the end of the check-in, so the Store and popup stack
            // are read only after it.
            Assert.True(Host.Saw("[progress] hidden"));
            Assert.Equal(new[] { 7 }, user.Memberships);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Equal(new[]
            {
                "[progress] Becoming a heliborne member..",
                $"[toast] Heliborne membership has been activated for place-id 7 under user-id {user.UserId} (position 3, short)",
                "[progress] hidden",
            }, PlatformStandIn.Shown);
        }

        [Fact]
        public void A_refused_membership_leaves_the_checkin_open_and_hides_progress()
        {
            using var host = new Host();
            var user = host.Store.AddUser(new StoredUser());
            // Adding place 7 to the memberships beforehand makes the Store refuse the same
            // membership again.
            user.Memberships.Add(7);
            var page = OpenCheckin(user);

            ((ConfirmModel)page.BindingContext).CheckinCommand.Execute(null);

            Assert.True(Host.Saw("[progress] hidden"));
            Assert.Same(page, PopupNavigation.Instance.PopupStack.Single());
            Assert.DoesNotContain(PlatformStandIn.Shown, s => s.StartsWith("[toast]"));
        }

        [Fact]
        public void Contact_us_closes_with_its_button()
        {
            PlatformStandIn.Install();
            var app = new Mobile.App();
            Application.Current = app;
            var contact = new ContactUsView();
            var nav = (Xamarin.Forms.NavigationPage)app.MainPage;
            nav.PushAsync(contact).Wait();

            ((IButtonController)((StackLayout)contact.Content).Children[0]).SendClicked();
            Assert.True(Host.Until(() => nav.CurrentPage != contact));
        }
    }
}
