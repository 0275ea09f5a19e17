/*
 * Builds the settings menu in code. A SettingsViewModel carries the contact details and becomes
 * the binding context. A table of button rows is turned into buttons whose command, enabled state
 * and visibility are bound to that view model by property name. Everything sits in a scrolling
 * stack. The only logic here is binding, so what each button does and when it shows depend on the
 * view model's properties raising change notifications.
 */
using Xamarin.Forms;
using Mobile.Resources;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Mobile.Views.ViewPages.QRcode;
using Project.Models.Enums_;
using Mobile.Helpers;
using Mobile.Services;
using System.Diagnostics;
using Mobile.ViewModels.PageModels;

namespace Mobile.Views.ViewPages
{
    public partial class _View_Settings : ContentView
    {
        public _View_Settings()
        {
            // Must run first, because it builds the XAML tree and assigns every named control.
            InitializeComponent();
            // Debug-only trace of when the view is constructed; it does nothing in release builds.
            Debug.WriteLine("Making _View_Settings");
            // The contact number and address come from the app's settings.
            BindingContext = new SettingsViewModel { Number = ApplicationSettings.ContactNumber, Email = ApplicationSettings.ContactEmail };
            // A status label at the top of the stack shows OpenPageText, and only while IsBusy is
            // true.
            var opening = new Label();
            opening.SetBinding(Label.TextProperty, nameof(SettingsViewModel.OpenPageText));
            opening.SetBinding(IsVisibleProperty, nameof(SettingsViewModel.IsBusy));
            var layout = new StackLayout { Children = { opening } };
            // Each row holds the button text, the name of the command property and the name of the
            // bool property that controls visibility. Of the 19 rows, Sign In follows
            // ShowLoginButton and six follow IsLoggedIn: Profile, Upload Required Documents,
            // Manage Login Methods, Place History, My Reviews and Logout. The other twelve have
            // null and stay visible. Using nameof keeps these paths in step with renamed
            // properties.
            foreach (var (text, command, visibleWhen) in new (string, string, string)[]
            {
                ("Sign In", nameof(SettingsViewModel.LoginCommand), nameof(SettingsViewModel.ShowLoginButton)),
                ("Profile", nameof(SettingsViewModel.GotoProfileCommand), nameof(SettingsViewModel.IsLoggedIn)),
                ("Upload Required Documents", nameof(SettingsViewModel.UploadRequiredDocumentCommand), nameof(SettingsViewModel.IsLoggedIn)),
                ("Manage Login Methods", nameof(SettingsViewModel.ManageLoginMethodsCommand), nameof(SettingsViewModel.IsLoggedIn)),
                ("Place History", nameof(SettingsViewModel.GoPlaceHistoryCommand), nameof(SettingsViewModel.IsLoggedIn)),
                ("My Reviews", nameof(SettingsViewModel.MyReviewsCommand), nameof(SettingsViewModel.IsLoggedIn)),
                ("Facility POIs", nameof(SettingsViewModel.FacilityPOIsCommand), null),
                ("Lakbay", nameof(SettingsViewModel.GotoLakbayCommand), null),
                ("Travel Advisory", nameof(SettingsViewModel.GotoTravelAdvisoryCommand), null),
                ("Directory", nameof(SettingsViewModel.GotoDirectoryCommand), null),
                ("Tour Guide", nameof(SettingsViewModel.GotoTourGuideCommand), null),
                ("DRRMO", nameof(SettingsViewModel.GotoDRRMOCommand), null),
                ("About Us", nameof(SettingsViewModel.GotoAboutUsCommand), null),
                ("Contact Us", nameof(SettingsViewModel.GotoContactUsCommand), null),
                ("Call", nameof(SettingsViewModel.CallPhoneCommand), null),
                ("E-mail", nameof(SettingsViewModel.SendEmailCommand), null),
                ("Terms and Conditions", nameof(SettingsViewModel.GotoTermsCommand), null),
                ("Privacy Policy", nameof(SettingsViewModel.GotoPrivacyCommand), null),
                ("Logout", nameof(SettingsViewModel.LogoutCommand), nameof(SettingsViewModel.IsLoggedIn)),
            })
            {
                // The bindings below name only a path and have no source, so they resolve against
                // the SettingsViewModel the button inherits from this view.
                var button = new Button { Text = text };
                button.SetBinding(Button.CommandProperty, command);
                // All 19 buttons share one switch: while AreButtonsEnabled is false, every button
                // is disabled, including the visible ones.
                button.SetBinding(IsEnabledProperty, nameof(SettingsViewModel.AreButtonsEnabled));
                // With no visibility binding, a button keeps the default IsVisible of true.
                if (visibleWhen != null)
                    button.SetBinding(IsVisibleProperty, visibleWhen);
                layout.Children.Add(button);
            }
            // Assigning Content makes this stack the view's content, in place of any content set
            // from XAML. The ScrollView lets the label and the 19 buttons scroll when they are
            // taller than the screen.
            Content = new ScrollView { Content = layout };
        }
    }
}
