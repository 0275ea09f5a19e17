/*
 * Sets up the app shell, which starts on a login navigator and keeps a device id in settings,
 * taken from the Firebase push token when one exists. On start it auto-logs in a stored local user
 * when online, then loads the home dashboard with that device id. Static members give other code
 * shared access to the navigator, current user, database path and Google client. Login and logout
 * are announced through three events, which ResumeApp connects to the push plugin's handlers.
 * Toast requests arrive through MessagingCenter and go to the platform toast service.
 */
using Mobile.DataService;
using Mobile.Dependencies;
using Mobile.Events;
using Mobile.Events.PushNotification;
using Mobile.Services;
using Mobile.Services.Account;
using Mobile.ViewModels.PageModels;
using Mobile.Views;
using Mobile.Views.ViewPages;
using Plugin.GoogleClient;
using Project.Models.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobile
{
    public partial class App : Application, IEvents
    {
        #region Properties
        public static string BaseImageUrl
        {
            // Read from settings on each access; empty when nothing is stored under this key.
            get => AppSettings.GetValueOrDefault(nameof(BaseImageUrl), string.Empty);
        }

        public static MobileAuthUserModel UserIdentity;

        private static readonly string _deviceIdKey = "DeviceId";
        private static string _deviceId;
        private OnLoginLogoutEvent _onLoginLogoutEvent;

        public static string DeviceId
        {
            get
            {
                // The cached value is reused unless it is blank, so settings are read once while a
                // non-blank id is held; a blank stored id is read again on every access.
                if (string.IsNullOrWhiteSpace(_deviceId))
                    _deviceId = AppSettings.GetValueOrDefault(_deviceIdKey, string.Empty);

                return _deviceId;
            }
            set
            {
                // Both the cache and settings are updated, so the id survives restarts.
                _deviceId = value;
                AppSettings.AddOrUpdateValue(_deviceIdKey, value);
            }
        }

        public static App CurrentApp => (App)Current;
        public static InAppNavigator Navigator { get; set; }
        /// <summary>
        /// The setter casts to LocalUserDataModel, so assigning an AppUser of any other type throws
        /// InvalidCastException.
        /// </summary>
        public static AppUser User { get => Settings.CurrentUser; set => Settings.CurrentUser = (LocalUserDataModel)value; }
        public static string SqlitePath => Path.Combine(FileSystem.AppDataDirectory, "mobile.db3");
        public static IGoogleClientManager GoogleClient => CrossGoogleClient.Current;
        public static UserProfileViewModel UserProfileViewModel { get; set; }

        public event EventHandler OnLoginEventHandler;
        public event EventHandler BeforeLogoutEventHandler;
        public event EventHandler AfterLogoutEventHandler;

        public OnLoginLogoutEvent onLoginLogoutEvent
        {
            get => _onLoginLogoutEvent;
            set
            {
                _onLoginLogoutEvent = value;
                // Each instance is subscribed to the event aggregator at the moment it is
                // assigned.
                DependencyService.Get<IEventAggregator>().Subscribe(value);
            }
        }
        #endregion


        #region Constructor
        public App()
        {
            InitializeComponent();
            // The app starts on the login page, and later navigation goes through this shared
            // Navigator.
            Navigator = new InAppNavigator(new LoginPage(), new LoginViewModel());
            MainPage = Navigator;
            // Any ToastMessage sent under "showToastMessage" is shown with the default position
            // and duration.
            MessagingCenter.Subscribe<Models.ToastMessage>(this, "showToastMessage", toast => ShowToastNotification(toast.message));
            new EventsInitializer(this).Init();
        }
        #endregion


        #region Methods

        // Each trigger runs the handlers on a worker task and returns without waiting for them.
        public Task OnLoginComplete() => Task.Run(() => OnLoginEventHandler?.Invoke(this, EventArgs.Empty));

        public Task OnBeforeLogout() => Task.Run(() => BeforeLogoutEventHandler?.Invoke(this, EventArgs.Empty));

        public Task OnAfterLogout() => Task.Run(() => AfterLogoutEventHandler?.Invoke(this, EventArgs.Empty));

        /// <summary>
        /// Wires the login/logout events and the push plugin's open, login/logout and token-refresh handlers.
        /// </summary>
        public void ResumeApp(EventStartup startup)
        {
            // Every call creates and subscribes a new instance, and that same instance is then
            // handed to the push plugin's login/logout handler.
            onLoginLogoutEvent = new OnLoginLogoutEvent();
            var push = new FirebasePushNotificationInit(this, Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current);
            push.RegisterOnOpenHandler();
            push.RegisterLoginLogoutHandler(onLoginLogoutEvent);
            push.RegisterOnRefreshHandler();
        }

        public static void SetDeviceId()
        {
            string token = Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token;
            // A blank token leaves the stored id unchanged, so a previously saved id stays in use.
            if (!string.IsNullOrWhiteSpace(token))
            {
                App.DeviceId = token;
            }
        }
        #endregion

        protected override void OnStart()
        {
            // Runs first so that the dashboard URL built at the end of this method carries the
            // latest token when one is available.
            SetDeviceId();
            IConnectivity connectivity = DependencyService.Get<IConnectivity>();
            // Offline starts skip the stored-user lookup, so no auto-login is attempted.
            if (connectivity.HasInternetConnection)
            {
                CheckLocalUser();
            }

            // The listener is started whether or not the device is online.
            connectivity.GetConnectionListener();

            BaseViewPages.LoadWebviewURL(HomeAccountDetail.HomeWebview, $"{Constants.HomeDashboardURL}?deviceId={DeviceId}");
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);

            // The linked URI is handed to a BaseLoginPage, which is pushed modally over whatever
            // page is current.
            await Current.MainPage.Navigation.PushModalAsync(new BaseLoginPage(uri));
        }

        public static async void CheckLocalUser()
        {
            List<LocalUserDataModel> listItems = null;
            LocalUserDataService service = new LocalUserDataService();
            listItems = await service.GetItemsAsync(true);

            // Only the first stored record is used; a null or empty list does nothing.
            if (listItems != null && listItems.Count > 0)
            {
                new Services.AuthService().AutoLogin(listItems[0].UserLoginId);
            }
        }

        public static async void ShowToastNotification(string message, ToastPosition position = ToastPosition.Center, bool isLongDuration = true)
        {
            IToast toastNotificationSvc = DependencyService.Get<IToast>();
            // Top maps to 1, Center to 2, and any other position to 3.
            toastNotificationSvc.ShowMessage(message, position == ToastPosition.Top ? 1 : (position == ToastPosition.Center ? 2 : 3), isLongDuration);
        }

    }
}
