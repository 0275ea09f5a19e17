/*
 * Builds the account details screen in code on an AccountDetailViewModel that keeps a reference
 * back to this page. The text entries and the gender picker are bound to view model properties,
 * and every button runs one of its commands. Nothing is filled in when the page is built; the
 * user's details arrive only when the page appears, through ApiServices.GetUserDetailsAPI, and a
 * failed call passes null to SetData.
 */
using System.Collections;
using Mobile.Controls;
using Mobile.DataService;
using Mobile.ViewModels.PageModels;
using Xamarin.Forms;

namespace Mobile
{
    /// <summary>
    /// The account details page, on an AccountDetailViewModel; its country and town/city entries are
    /// the ones the view model's look-ups fill.
    /// </summary>
    public class AccountDetailPage : ContentPage
    {
        /// <summary>
        /// The same instance is bound to Country in the entry loop below, so code reading this
        /// property sees that entry.
        /// </summary>
        public BorderlessEntry _countryEntry { get; } = new BorderlessEntry();

        public BorderlessEntry _townCityEntry { get; } = new BorderlessEntry();

        public AccountDetailPage()
        {
            // RootPage gives the view model a way back to this page and its two look-up entries.
            var model = new AccountDetailViewModel { RootPage = this };
            BindingContext = model;
            var layout = new StackLayout();
            var picture = new Image();
            picture.SetBinding(Image.SourceProperty, nameof(model.ProfilePictureSource));
            var touristId = new Label();
            touristId.SetBinding(Label.TextProperty, nameof(model.DisplayTouristId));
            // The cast is needed because Picker.ItemsSource takes an IList, and it throws if
            // GenderList is not one.
            var gender = new Picker { ItemsSource = (IList)model.GenderList };
            gender.SetBinding(Picker.SelectedItemProperty, nameof(model.GenderEnum));
            layout.Children.Add(picture);
            layout.Children.Add(touristId);
            layout.Children.Add(gender);
            // Each entry has a label above it that shows while it is focused or has text.
            foreach (var (entry, path) in new[] { (new BorderlessEntry(), nameof(model.FullName)), (new BorderlessEntry(), nameof(model.Mobile)), (new BorderlessEntry(), nameof(model.Email)),
                (new BorderlessEntry(), nameof(model.Address)), (_countryEntry, nameof(model.Country)), (_townCityEntry, nameof(model.TownCity)) })
            {
                var label = new Label { IsVisible = false };
                entry.SetBinding(Entry.TextProperty, path);
                // Focus and unfocus both call the same method, so the label's visibility is worked
                // out from the entry each time.
                entry.Focused += (s, e) => model.ShowHideLabel(entry, label);
                entry.Unfocused += (s, e) => model.ShowHideLabel(entry, label);
                layout.Children.Add(label);
                layout.Children.Add(entry);
            }
            foreach (var (command, text) in new[] { (model.SaveCommand, "Save"), (model.UploadImageCommand, "Upload Picture"), (model.ShowProfilePicCommand, "View Picture"),
                (model.CountriesPopupCommand, "Country"), (model.CitiesPopupCommand, "Town/City"), (model.QRCodeCommand, "QR Code"), (model.LogoutCommand, "Logout") })
            {
                var button = new Button { Command = command, Text = text };
                // Every button binds to the same flag, so all of them are enabled or disabled
                // together.
                button.SetBinding(IsEnabledProperty, nameof(model.AreButtonsEnabled));
                layout.Children.Add(button);
            }
            Content = new ScrollView { Content = layout };
            // The signed-in user's details load when the page comes on screen.
            Appearing += async (s, e) => model.SetData((await ApiServices.GetUserDetailsAPI())?.Value);
        }
    }
}
