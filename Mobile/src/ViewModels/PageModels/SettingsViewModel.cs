/*
 * Settings screen view model that opens the app's informational and account pages and handles
 * sign-in and sign-out. Each navigation command disables the buttons, sets a private opening text
 * and raises IsBusy, pushes a page through App.Navigator, then restores the buttons and clears the
 * busy state. Login state is kept in IsLoggedIn, which is updated by login and logout events
 * registered in the constructor and by NotifyLogin. Logout signs out each linked login, deletes
 * the local user records, calls the server, unsubscribes from the push topic and replaces the
 * navigation root with a fresh login page.
 */
using System;
using Mobile.Pages;
using Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Threading.Tasks;
using Mobile.Resources;
using Mobile.DataService;
using Mobile.Helpers;
using Mobile.Events;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.AccountPages;
using Mobile.ViewModels.PageModels.LinkedAccounts;
using Plugin.FirebasePushNotification;
using AutoMapper;
using System.Collections.Generic;
using Rg.Plugins.Popup.Services;

namespace Mobile.ViewModels.PageModels
{
    /// <summary>
    /// Preserve with AllMembers keeps every member when the Xamarin linker trims the app, so
    /// bindings that reach members only by reflection still find them.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class SettingsViewModel : BaseViewModel
    {
        #region DATA MEMBERS

        /// <summary>
        /// Bound to the page's buttons; each navigation command sets it to false for the length of
        /// its push so a second tap cannot start another push.
        /// </summary>
        private bool areButtonsEnabled;
        private bool isLoggedIn;

        /// <summary>
        /// Written directly, without change notification; the page only sees a new value when
        /// IsBusy changes, through the handler added in the constructor.
        /// </summary>
        private string openPageText;

        private Command loginCommand;
        private Command logoutCommand;
        private Command gotoProfileCommand;
        private Command uploadRequiredDocumentCommand;
        private Command facilityPOIsCommand;

        private Command gotoAboutUsCommand;
        private Command gotoContactUsCommand;
        private Command gotoTermsCommand;
        private Command gotoPrivacyCommand;
        private Command gotoDirectoryCommand;
        private Command gotoTourGuideCommand;
        private Command gotoDRRMOCommand;
        private Command gotoTravelAdvisoryCommand;
        private Command callPhoneCommand;
        private Command sendEmailCommand;
        private Command manageLoginMethodsCommand;

        /// <summary>
        /// Backing fields for write-only properties; CallPhone and SendEmail read them directly.
        /// </summary>
        private string number, email;

        private string appVersion;
        private string appIconPath;

        private Command gotoLakbayCommand;
        private Command goPlaceHistoryCommand;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Registering the two login events here ties the view model's lifetime to those events, so
        /// IsLoggedIn follows logins and logouts made on other pages. IsLoggedIn is seeded from
        /// App.User because a user may already be signed in when this is built.
        /// </summary>
        public SettingsViewModel()
        {
            AreButtonsEnabled = true;
            IsLoggedIn = App.User != null;
            LoginCommand = new Command(Login);
            LogoutCommand = new Command(Logout);
            GotoProfileCommand = new Command(GotoProfile);
            UploadRequiredDocumentCommand = new Command(UploadRequiredDocument);
            FacilityPOIsCommand = new Command(FacilityPOIs);
            gotoLakbayCommand = new Command(GotoLakbay);
            GotoAboutUsCommand = new Command(GotoAboutUs);
            GotoContactUsCommand = new Command(GotoContactUs);
            GotoTermsCommand = new Command(GotoTermsAndConditions);
            GotoPrivacyCommand = new Command(GotoPrivacyPolicy);
            GotoDirectoryCommand = new Command(GotoDirectory);
            GotoTourGuideCommand = new Command(GotoTourGuide);
            GotoDRRMOCommand = new Command(GotoDRRMO);
            GotoTravelAdvisoryCommand = new Command(GotoTravelAdvisory);
            goPlaceHistoryCommand = new Command(GoPlaceHistory);
            CallPhoneCommand = new Command(CallPhone);
            SendEmailCommand = new Command(SendEmail);
            ManageLoginMethodsCommand = new Command(ManageLoginMethods);
            OnLoginLogoutEvent.RegisterLoginCompleteEvent(OnLoginHandler);
            OnLoginLogoutEvent.RegisterAfterLogoutEvent(AfterLogoutHandler);
            // The opening text is set just before IsBusy, so it is re-read whenever IsBusy changes.
            PropertyChanged += (s, e) => { if (e.PropertyName == nameof(IsBusy)) OnPropertyChanged(nameof(OpenPageText)); };
        }

        #endregion

        #region PUBLIC PROPERTIES

        public bool AreButtonsEnabled { get => areButtonsEnabled; set => SetProperty(ref areButtonsEnabled, value); }
        /// <summary>
        /// ShowLoginButton is computed from the same field, so the setter must raise its change as
        /// well, or the login button would keep its old visibility.
        /// </summary>
        public bool IsLoggedIn
        {
            get => isLoggedIn;
            set
            {
                SetProperty(ref isLoggedIn, value);
                OnPropertyChanged(nameof(ShowLoginButton));
            }
        }
        public bool ShowLoginButton => !isLoggedIn;
        /// <summary>
        /// The text shown while a page is opening.
        /// </summary>
        public string OpenPageText => openPageText;
        /// <summary>
        /// Write-only: it stores the path and raises the change, but no getter exposes it.
        /// </summary>
        public string IconLogoPath { set => SetProperty(ref appIconPath, value); }
        public Command LoginCommand { get => loginCommand; set => SetProperty(ref loginCommand, value); }
        public Command LogoutCommand { get => logoutCommand; set => SetProperty(ref logoutCommand, value); }
        public Command GotoProfileCommand { get => gotoProfileCommand; set => SetProperty(ref gotoProfileCommand, value); }
        public Command UploadRequiredDocumentCommand { get => uploadRequiredDocumentCommand; set => SetProperty(ref uploadRequiredDocumentCommand, value); }
        public Command FacilityPOIsCommand { get => facilityPOIsCommand; set => SetProperty(ref facilityPOIsCommand, value); }
        public Command GotoAboutUsCommand { get => gotoAboutUsCommand; set => SetProperty(ref gotoAboutUsCommand, value); }
        public Command GotoContactUsCommand { get => gotoContactUsCommand; set => SetProperty(ref gotoContactUsCommand, value); }
        public Command GotoTermsCommand { get => gotoTermsCommand; set => SetProperty(ref gotoTermsCommand, value); }
        public Command GotoPrivacyCommand { get => gotoPrivacyCommand; set => SetProperty(ref gotoPrivacyCommand, value); }
        public Command GotoDirectoryCommand { get => gotoDirectoryCommand; set => SetProperty(ref gotoDirectoryCommand, value); }
        public Command GotoTourGuideCommand { get => gotoTourGuideCommand; set => SetProperty(ref gotoTourGuideCommand, value); }
        public Command GotoDRRMOCommand { get => gotoDRRMOCommand; set => SetProperty(ref gotoDRRMOCommand, value); }
        public Command GotoTravelAdvisoryCommand { get => gotoTravelAdvisoryCommand; set => SetProperty(ref gotoTravelAdvisoryCommand, value); }
        public Command CallPhoneCommand { get => callPhoneCommand; set => SetProperty(ref callPhoneCommand, value); }
        public Command SendEmailCommand { get => sendEmailCommand; set => SetProperty(ref sendEmailCommand, value); }
        public Command ManageLoginMethodsCommand { get => manageLoginMethodsCommand; set => SetProperty(ref manageLoginMethodsCommand, value); }
        /// <summary>
        /// Write-only setters; the page can supply the contact number, email and version, and the
        /// commands use the stored fields.
        /// </summary>
        public string Number { set => SetProperty(ref number, value); }
        public string Email { set => SetProperty(ref email, value); }
        public string AppVersion { set => SetProperty(ref appVersion, value); }

        #endregion

        #region COMMAND METHODS

        /// <summary>
        /// The empty initializer leaves the linked accounts view model in whatever state the
        /// navigator builds it in.
        /// </summary>
        async void ManageLoginMethods(object o)
        {
           
                await App.Navigator.PushAsync<ManageLinkedAccountsPage, LinkedAccountsViewModel>(vm =>
                {
                    
                });
        }

        /// <summary>
        /// The command parameter, when it is a string, is passed to the login view model as
        /// SyncFromPageName; any other parameter, including null, leaves that property unset.
        /// </summary>
        async void Login(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningSignInPage;
            IsBusy = true;

            // Awaiting the short delay hands control back to the UI loop so the disabled buttons
            // and busy text can be drawn before the push begins.
            await Task.Delay(10);

            await App.Navigator.PushAsync<LoginPage, LoginViewModel>(vm =>
            {
                if (obj is string pageName)
                {
                    vm.SyncFromPageName = pageName;
                }
            });

            // IsBusy is cleared before the text is emptied, so the notification raised by IsBusy
            // still carries the opening text; the empty value is only seen on the next IsBusy
            // change.
            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        /// <summary>
        /// Uses the platform navigation stack of the current main page rather than App.Navigator,
        /// unlike the other commands here.
        /// </summary>
        async void GotoProfile(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningProfilePage;
            IsBusy = true;

            await Task.Delay(10);

            // The account details page makes its own view model, driving it.
            await Application.Current.MainPage.Navigation.PushAsync(new AccountDetailPage());

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        /// <summary>
        /// Each read of this property builds a new Command; it forwards null to GotoMyReviews.
        /// </summary>
        public Command MyReviewsCommand => new Command(() => GotoMyReviews(null));

        /// <summary>
        /// Sets no opening text, so OpenPageText shows whatever value was last left in the field,
        /// which is empty after any earlier command has finished.
        /// </summary>
        async void UploadRequiredDocument(object obj)
        {
            AreButtonsEnabled = false;
            IsBusy = true;

            // The initializer awaits OnGetData on the new view model so the required documents
            // list is loaded as part of the push.
            await App.Navigator.PushAsync<UploadRequiredDocuments, UploadRequiredDocumentsViewModel>(async (vm) =>
            {
                await vm.OnGetData();
            });

            AreButtonsEnabled = true;
            IsBusy = false;
            return;
        }

        /// <summary>
        /// Shows the Facility POIs opening text while the page opens.
        /// </summary>
        async void FacilityPOIs(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningFacilityPOIsPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<FacilityPOIsPage, FacilityPOIsViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        /// <summary>
        /// Getter-only and raises no change notification; its field is assigned once in the
        /// constructor.
        /// </summary>
        public Command GotoLakbayCommand { get => gotoLakbayCommand; }
        /// <summary>
        /// Like UploadRequiredDocument, this skips the delay and the opening text and only toggles
        /// the buttons and busy state around the push.
        /// </summary>
        async void GotoLakbay(object obj)
        {
            AreButtonsEnabled = false;
            IsBusy = true;

            await App.Navigator.PushAsync<LakbayPage, LakbayViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            return;
        }

        async void GotoAboutUs(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningAboutUsPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<AboutUsPage, AboutUsViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoContactUs(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningContactUsPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<ContactUsView, ContactUsViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoTermsAndConditions(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningTermsAndConditionsPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<TermsAndConditionPage, TermsAndConditionViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoPrivacyPolicy(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningPrivacyPolicyPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<PrivacyPolicyPage, PrivacyPolicyViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoDirectory(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningDirectoryPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<OfficialDirectoryPage, OfficialDirectoryViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoTourGuide(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningTourGuidePage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<FindAGuidePage, FindAGuideViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";
            return;
        }

        async void GotoDRRMO(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningDRRMOPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<DRRMOPage, DRRMOViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        async void GotoTravelAdvisory(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningTravelAdvisoryPage;
            IsBusy = true;

            await Task.Delay(10);

            // IsRefreshing is set around the fetch so the advisory page shows its own refresh
            // indicator while the data loads.
            await App.Navigator.PushAsync<TravelAdvisoryPage, TravelAdvisoryViewModel>(async vm =>
            {
                vm.IsRefreshing = true;
                await vm.FetchTravelAdvisory();
                vm.IsRefreshing = false;
            });

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";

            return;
        }

        /// <summary>
        /// Getter-only, assigned once in the constructor like GotoLakbayCommand.
        /// </summary>
        public Command GoPlaceHistoryCommand { get => goPlaceHistoryCommand; }
        async void GoPlaceHistory(object obj)
        {
            AreButtonsEnabled = false;
            IsBusy = true;

            await App.Navigator.PushAsync<VisitPage, VisitViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;

            return;
        }

        /// <summary>
        /// Log out from current user.
        /// </summary>
        public async void Logout(object obj)
        {
            // Guard for a tap with nobody signed in; the method ends here before any loading
            // dialog is shown.
            if (App.User == null)
            {
                await DialogService.ShowErrorAsync("Cannot logout user, no user is logged in.", "Error #776");
                return;
            }

            await DialogService.ShowLoading("Signing Out...");

            // The stored user record supplies the Id that the login list is requested with.
            UserDataService userDataService = new UserDataService(App.SqlitePath);
            var user = await userDataService.GetUser(App.User.MobileNumber, App.User.LoginType);
            bool result = false;
            List<int> results = new List<int>();

            // Each linked login adds a 1 once its provider is signed out: email clears the stored
            // user in secure storage, Facebook and Google call their own service. A login type
            // other than these three adds nothing.
            foreach(var login in await Mobile.Services.FreedomWallService.GetMyLogins(user.Id))
            {
                if(login.LoginType == "email")
                {
                    await SecureStorage.SetAsync(StorageKeys.User, "");
                    results.Add(1);
                }
                else if(login.LoginType == "facebook")
                {
                    FacebookService facebookService = new FacebookService();
                    facebookService.Logout();
                    results.Add(1);
                }
                else if(login.LoginType == "google")
                {
                    // The Google service is only asked to sign out when the Google client reports
                    // a signed-in session; the 1 is added either way.
                    if(App.GoogleClient.IsLoggedIn)
                    {
                        GoogleService googleService = new GoogleService();
                        googleService.Logout();
                    }
                    
                    results.Add(1);
                }
            }


            userDataService = new UserDataService(App.SqlitePath);

            // The login list is requested again, and the local user row for each login type is
            // deleted; each failed delete adds a 0.
            foreach(var login in await Services.FreedomWallService.GetMyLogins(user.Id))
            {
                if(!await userDataService.DeleteLocalUserByLoginAsync(login.LoginType))
                {
                    results.Add(0);
                }
            }

            // Reduces the list to one flag: the first 0 sets false and stops, each 1 sets true.
            // For [1, 1] the flag is true; for [1, 0, 1] it is false; an empty list leaves it
            // false, so a user with no listed logins gets the error below.
            foreach (var value in results)
            {
                if (value == 0)
                {
                    result = false;
                    break;
                }
                else
                {
                    result = true;
                }
            }

            if (!result)
            {
                await DialogService.HideLoading();
                await DialogService.ShowErrorAsync("Cannot logout user", "Error #775");
                return;
            }

            // Checked after the local sign-out and deletions have already run, so a missing
            // connection stops the server logout but leaves those steps done.
            if (!NetworkHelpers.CheckConnectivity())
            {
                await DialogService.HideLoading();
                await DialogService.ShowErrorAsync("Cannot perform action, no internet connection.", "Error #774");
                return;
            }

            // BeforeLogout is raised while App.User still holds the user, before the server call.
            OnLoginLogoutEvent.BeforeLogout();

            // The device id (the push token) identifies this device to the server logout call.
            var failed = await API.UserService.Logout(App.DeviceId);


            // Unsubscribing from the topic stops this device receiving its push messages once
            // signed out.
            await CrossFirebasePushNotification.Current.UnsubscribeAsync(StorageKeys.TopicFreedomWall);

            // App.User is cleared before AfterLogout is raised, so handlers, including
            // AfterLogoutHandler here, see no user.
            App.User = null;
            OnLoginLogoutEvent.AfterLogout();

            await DialogService.HideLoading();

            // Building a new navigator with the login page as its root and setting it as MainPage
            // drops the whole previous page stack rather than pushing onto it.
            App.Navigator = new InAppNavigator(new LoginPage(), new LoginViewModel());

            App.Current.MainPage = App.Navigator;
        }



        /// <summary>
        /// Raised by the login completion event registered in the constructor.
        /// </summary>
        void OnLoginHandler(object sender, EventArgs s)
        {
            IsLoggedIn = true;
        }

        void AfterLogoutHandler(object sender, EventArgs s)
        {
            IsLoggedIn = false;
        }

        /// <summary>
        /// Lets other code set the login state directly, without raising either login event.
        /// </summary>
        public void NotifyLogin(bool isLoggedIn)
        {
            this.IsLoggedIn = isLoggedIn;
        }

        /// <summary>
        /// Opens the dialer with the number given through the Number setter.
        /// </summary>
        void CallPhone()
        {
            PhoneDialer.Open(number);
        }

        void SendEmail()
        {
            // The single recipient is the address given through the Email setter; the compose task
            // is started and not awaited.
            var message = new EmailMessage { To = new List<string> { this.email } };
            Xamarin.Essentials.Email.ComposeAsync(message);
        }

        /// <summary>
        /// Reached through MyReviewsCommand and follows the same steps as the other navigation
        /// commands, including the short delay before the push.
        /// </summary>
        async void GotoMyReviews(object obj)
        {
            AreButtonsEnabled = false;
            openPageText = GlobalResource.OpeningMyReviewsPage;
            IsBusy = true;

            await Task.Delay(10);

            await App.Navigator.PushAsync<MyPostsListPage, MyPostsListViewModel>();

            AreButtonsEnabled = true;
            IsBusy = false;
            openPageText = "";
        }
        #endregion
    }
}
