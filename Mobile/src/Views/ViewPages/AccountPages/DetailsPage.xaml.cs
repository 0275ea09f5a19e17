/*
 * User-details page. It takes its title from the mode and moves focus from each completed entry to
 * the next in a fixed order. When an entry gets focus, its caption label is shown only if the
 * entry already holds text. It opens a QR page built either from a downloaded image or from the
 * selected club's membership number. The Completed and SelectionChanged handlers are attached in
 * OnAppearing and removed in OnDisappearing, so each appearance adds them once. The BindingContext
 * is cleared when the page disappears.
 */
using System;
using Mobile.Business;
using Mobile.Controls;
using Mobile.Languages;
using Mobile.Services;
using Mobile.Utility;
using Mobile.ViewModels.PageModels;
using Xamarin.Forms;
using Project.Models.Utility;
using static Mobile.Enums.Enums;
using static Mobile.Services.DataService;

namespace Mobile.Views.ViewPages.AccountPages
{
    public partial class DetailsPage : ContentPage
    {
        private ProfilePicPopup _profilePicPopup;
        public bool viewOnly;
        private string _guid;
        /// <summary>
        /// True when the MembershipNumber control lists at least one club; this decides which QR
        /// branch Button_ViewQR takes.
        /// </summary>
        private bool _membershipVisible => MembershipNumber.Clubs.Count > 0;

        /// <summary>
        /// Setter-only: it writes the same field the constructor sets.
        /// </summary>
        private string guid { set => _guid = value; }
        public DetailsPage(string guid, bool viewOnly = false)
        {
            this.viewOnly = viewOnly;
            InitializeComponent();
            _guid = guid;

            // A non-empty MembershipStorageName takes precedence over viewOnly, so the new-user
            // title shows even when viewOnly is true.
            if (!string.IsNullOrEmpty(MembershipStorageName))
                Title = Strings.Page_NewUser_Title;
            else if (viewOnly)
                Title = Strings.Page_UserDetails_Title;
            else
                Title = Strings.Page_EditUser_Title;
        }

        protected override void OnDisappearing()
        {
            if (_profilePicPopup != null)
                _profilePicPopup.IsShowing = false;
            // Each removal matches an addition in OnAppearing; without them, every return to the
            // page would add another handler and NextFocus would run once per copy.
            FullName.Completed -= NextFocus;
            DateOfBirth.Completed -= NextFocus;
            Email.Completed -= NextFocus;
            Mobile.Completed -= NextFocus;
            Gender.Completed -= NextFocus;
            Country.Completed -= NextFocus;
            Town.Completed -= NextFocus;
            Club.Completed -= NextFocus;
            if (GendersCollection != null)
                GendersCollection.SelectionChanged -= GenderChosen;

            base.OnDisappearing();
            // Runs after base.OnDisappearing, so the page is left with no BindingContext once it
            // goes away.
            DisposeBindingContext();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            FullName.Completed += NextFocus;
            DateOfBirth.Completed += NextFocus;
            Email.Completed += NextFocus;
            Mobile.Completed += NextFocus;
            Gender.Completed += NextFocus;
            Country.Completed += NextFocus;
            Town.Completed += NextFocus;
            Club.Completed += NextFocus;

            if (GendersCollection != null)
                GendersCollection.SelectionChanged += GenderChosen;
        }

        private void GenderChosen(object sender, SelectionChangedEventArgs e) => Gender.Unfocus();

        protected void DisposeBindingContext()
        {
            BindingContext = null;
        }

        /// <summary>
        /// Moves the focus to the entry after the one completed, in the order OnAppearing wires them.
        /// </summary>
        private void NextFocus(object sender, EventArgs e)
        {
            // The same order as in OnAppearing: completing Email (index 2) focuses Mobile (index
            // 3).
            View[] order = { FullName, DateOfBirth, Email, Mobile, Gender, Country, Town, Club };
            int index = Array.IndexOf(order, sender);
            // Club, at index 7 (Length - 1), has no next entry, and a sender not in the array
            // gives -1; in both cases focus does not move.
            if (index >= 0 && index < order.Length - 1)
                order[index + 1].Focus();
        }

        private void Button_Close(Object sender, EventArgs e)
        {
            if (_profilePicPopup != null)
                _profilePicPopup.IsShowing = false;

            Navigation.PopAsync();
        }

        private async void Button_ViewQR(Object sender, EventArgs e)
        {
            QR myQR = new QR();
            // With no clubs, the QR image is downloaded for the number shown in
            // MembershipNumber.Text.
            if (!_membershipVisible)
            {
                //Download QR code.
                ResponseModelStatus qrCodeResponse = await UserAccountService.GetQRCodeAsync((string)MembershipNumber.Text);
                if (qrCodeResponse.Status == RequestStatus.OK)
                {
                    // If the status is not OK or the message is not a byte array, the QR page is
                    // still pushed, with none of these properties set.
                    byte[] qrCodeBytes = qrCodeResponse.Message as byte[];
                    if (qrCodeBytes != null)
                    {
                        // The factory makes a new MemoryStream on each call, so the image can be
                        // read more than once from the same bytes.
                        myQR.ImageSource = ImageSource.FromStream(() => new System.IO.MemoryStream(qrCodeBytes));
                        myQR.MembershipNumber = (string)MembershipNumber.Text;
                        myQR.API = true;
                    }
                }
            }
            else
            {
                // With clubs present, the number comes from the club at ClubIndex and no image is
                // downloaded.
                myQR.MembershipNumber = MembershipNumber.Clubs[MembershipNumber.ClubIndex].MembershipNumber;
                myQR.API = false;
            }
            await Navigation.PushAsync(myQR);
        }

        private void AgeFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(DateOfBirth, AgeLabel);
        }

        private void FullNameFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(FullName, FullNameLabel);
        }

        private void EmailFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(Email, EmailLabel);
        }

        private void MobileFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(Mobile, MobileLabel);
        }

        private void CountryFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(Country, CountryLabel);
        }

        private void TownFocused(object sender, FocusEventArgs e)
        {
            ShowHideLabel(Town, TownLabel);
        }

        /// <summary>
        /// Runs when focus arrives, so the label shows the state at that moment: opacity 1 if the
        /// entry has text, 0 if its text is null or empty.
        /// </summary>
        private void ShowHideLabel(BorderlessEntry entry, Label label)
        {
            if (!string.IsNullOrEmpty(entry.Text))
                label.Opacity = 1;
            else
                label.Opacity = 0;
        }
    }
}
