/*
 * Signs a user in by typed credentials or through Facebook, Google or Apple, then makes the app
 * shell the main page. Login checks the typed username and password and calls the network login.
 * The three social routes each get an email, name and provider id and pass them to LinkUserdata,
 * which calls the social login endpoint. Both paths clear stored tokens, save the returned user
 * through UserDataService, read the user list back to set Settings.CurrentUser, and then either
 * reset the tabs of the existing AppShell or create a new one. Failures reach the user as toasts
 * sent on the "showToastMessage" channel, while exceptions are only logged.
 */
using System;
using System.Threading.Tasks;
using Mobile.DataService;
using Mobile.Events;
using Mobile.Models;
using Mobile.Views.ViewPages;
using Mobile.Views.ViewPages.LoginPages;
using Mobile.Views.ViewPages.Registration;
using Newtonsoft.Json;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Project.Models.Enums;
using Project.Models.Models;
using RestSharp;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing store for AreButtonsEnabled, reached through the private areButtonsEnabled
        /// setter.
        /// </summary>
        bool _areButtonsEnabled;
        bool areButtonsEnabled { set => _areButtonsEnabled = value; }
        public LoginViewModel()
        { 
            loginCommand = new Command(Login);
            loginWithFBCommand = new Command(LoginWithFacebook);
            loginWithGoogleCommand = new Command(LoginWithGoogle);
            loginWithAppleCommand = new Command(LoginWithApple);
            gotoLoginCommand = new Command(GotoLogin);
            signupCommand = gotoRegisterCommand = new Command(GotoRegister);
            GotoForgotPasswordCommand = new Command(GotoForgotPassword);
        }



        public bool AreButtonsEnabled { set => areButtonsEnabled = value; }

        SettingsViewModel settingsViewModel;
        public SettingsViewModel SettingsViewModel
        {
            set => settingsViewModel = value;
        }

        string iconLogoPath;
        public string IconLogoPath { set => iconLogoPath = value; }

        public string SyncFromPageName { get; set; }



        string username;

        public string Username
        {
            get => username;
            set => username = value;
        }


        string password;
        public string Password { get => password; set => password = value; }

        bool isEmail;
        /// <summary>
        /// Chooses whether validation and failure toasts say email or phone number, and is passed
        /// to LoginAsync along with the username.
        /// </summary>
        public bool IsEmail { get => isEmail; set => isEmail = value; }

        Command signupCommand;
        public Command SignupCommand
        {
            get => signupCommand;
            set => signupCommand = value;
        }
        Command loginCommand;
        public Command LoginCommand
        {
            get => loginCommand;
            set => loginCommand = value;
        }

        Command _gotoForgotPasswordCommand;
        Command gotoForgotPasswordCommand { set => _gotoForgotPasswordCommand = value; }
        public Command GotoForgotPasswordCommand
        {
            get;
        }

        /// <summary>
        /// Does nothing while RootPage is unset, because navigation uses that page's Navigation
        /// stack.
        /// </summary>
        async void GotoForgotPassword(object obj)
        {
            if (rootPage != null)
            {
                await rootPage.Navigation.PushAsync(new ForgotPasswordPage());
            }
        }

        // access the root page
        Page rootPage;
        /// <summary>
        /// Provides the Navigation stack used by GotoForgotPassword, GotoLogin and GotoRegister;
        /// each of them checks it for null before pushing a page.
        /// </summary>
        public Page RootPage
        {
            set => rootPage = value;
        }



        /// <summary>
        /// Copies the fields into locals so the checks and the network call use the same values. An
        /// empty username or password stops with a toast before any network call. On status 200
        /// with a user model, it clears tokens, initialises the store, saves the user and sets
        /// Settings.AccessToken, then switches the page. A 200 without a user model is reported as
        /// invalid credentials, and any other status shows the service's description.
        /// </summary>
        public   async void Login(object obj)
        {

            string usernameValue = username;
            string passwordValue = password;

            try
            {
                if (string.IsNullOrEmpty(usernameValue))
                {
                    ToastMessage localToastMessage = new ToastMessage();
                    localToastMessage.icon = "close";
                    localToastMessage.message = isEmail ? "Email is Required" : "Phone Number is Required";
                    MessagingCenter.Send(localToastMessage, "showToastMessage");
                    return;
                }

                if (string.IsNullOrEmpty(passwordValue))
                {
                    ToastMessage localToastMessage = new ToastMessage();
                    localToastMessage.icon = "close";
                    localToastMessage.message = "Password is Required";
                    MessagingCenter.Send(localToastMessage, "showToastMessage");
                    return;
                }

                // Sends the username as typed, the email/phone flag and the fixed method name
                // "EmailPassword".
                var resultLogin = await UserNetWorkService.LoginAsync(usernameValue, passwordValue,isEmail,"EmailPassword");


                if (resultLogin.StatusCode == (int)ApiStatusCodes.Ok)
                {
                            
                    UserDataService localDataService = new UserDataService();
                
                    // Clear;
                    await localDataService.ClearTokens();

                    // Init runs after the tokens are cleared and before the new user is added.
                    await localDataService.Init();
                    if (resultLogin.Data.LocalUserDataModel != null)
                    {
                        await localDataService.AddNewUser(resultLogin.Data.LocalUserDataModel);
                        Settings.AccessToken = resultLogin.Data.LocalUserDataModel.AccessToken;

                        var localUsers = await localDataService.GetUsers();
                        // CurrentUser comes from the stored record whose UserId matches the
                        // response; if none matches, Find gives null.
                        Settings.CurrentUser = localUsers.Find(c => c.UserId == resultLogin.Data.LocalUserDataModel.UserId);
                        OnLoginLogoutEvent.LoginComplete();
                        LoggedInUserFeature.LoggedUserAccount.Password = passwordValue;

                        // If the shell is already the main page, only its tabs are reset;
                        // otherwise a new shell replaces the current main page.
                        if (Application.Current.MainPage is AppShell)
                        {
                            ((AppShell)Application.Current.MainPage).SetTabView();
                        }
                        else
                        {
                            Application.Current.MainPage = new AppShell().InitView();

                        }
                    }
                    else
                    {

                        ToastMessage localToastMessage = new ToastMessage();
                        localToastMessage.icon = "close";
                        // Status 200 without a user model counts as bad credentials, and isEmail
                        // picks the wording.
                        localToastMessage.message = isEmail == false ? "Invalid Phone Number or Password" : "Invalid Email or Password";
                        MessagingCenter.Send(localToastMessage, "showToastMessage");
                    }

                }
                else
                {

                    ToastMessage localToastMessage = new ToastMessage();
                    localToastMessage.icon = "close";
                    // A non-200 response shows ResultDescription unchanged, whereas LinkUserdata
                    // passes its text through Common.GetMessage.
                    localToastMessage.message = resultLogin.ResultDescription;
                    MessagingCenter.Send(localToastMessage, "showToastMessage");
                }

                
                     
            }

            catch (Exception e)
            {
                // Exceptions are logged only; no toast is shown for them.
                progressBarRunning = false;

                string responsestring = "return:false" + "\r\n" + "message:" + e.Message + "\r\n";
                LogHelpers.Log(responsestring);

            }
        }



        /// <summary>
        /// Starts from the running platform, so it is true on iOS unless it is overwritten through
        /// IsApple.
        /// </summary>
        bool isApple = DeviceInfo.Platform == DevicePlatform.iOS;
        public bool IsApple
        {
            get => isApple;
            set => isApple = value;
        }

        Command gotoLoginCommand;
        public Command GotoLoginCommand
        {
            get => gotoLoginCommand;
            set => gotoLoginCommand = value;
        }
        Command loginWithFBCommand;
        public Command LoginWithFBCommand
        {
            get => loginWithFBCommand;
            set => loginWithFBCommand = value;
        }

        Command loginWithGoogleCommand;
        public Command LoginWithGoogleCommand
        {
            get => loginWithGoogleCommand;
            set => loginWithGoogleCommand = value;
        }

        Command loginWithAppleCommand;
        public Command LoginWithAppleCommand
        {
            get => loginWithAppleCommand;
            set => loginWithAppleCommand = value;
        }

        Command gotoRegisterCommand;
        public Command GotoRegisterCommand
        {
            get => gotoRegisterCommand;
            set => gotoRegisterCommand = value;
        }



        public async void GotoLogin(object obj)
        {
            if (rootPage != null)
            {
                await rootPage.Navigation.PushAsync(new LoginPage());
            }
        }

        /// <summary>
        /// Held in a field so that the event handlers can log out through the same client instance.
        /// </summary>
        IFacebookClient _facebookServices;

        /// <summary>
        /// Sets the progress flag, attaches success, cancel and error handlers to the Facebook
        /// client, then starts a login that asks for the Email permission. On success it requests
        /// the profile. If that request reports an error, it logs out and stops. Otherwise it
        /// attaches a UserDataResponse handler and sends the profile-with-photos request. That
        /// handler parses the data, takes the first photo if there is one, passes email, name and
        /// id to LinkUserdata, and logs out. Cancel and error both log out and clear the progress
        /// flag. Each handler serves one login: it comes off the client once that login is done.
        /// </summary>
        public async void LoginWithFacebook(object obj)
        {
            progressBarRunning = true;
            _facebookServices = CrossFacebookClient.Current;


            LogHelpers.Log(_facebookServices);
            EventHandler loginSucceeded = async (sender, e) =>
            {
                try
                {
                    // If this first profile request returns a set Error, the flow logs out and
                    // ends before the photo request is made.
                    FacebookResponse<string> profileResponse = await _facebookServices.RequestUserDataAsync(Common.GraphProfileRequest, Common.ProfileRequestData);

                    if (profileResponse.Error != null)
                    {
                        LogHelpers.Log($"Facebook Login Failed Message:  {profileResponse}");
                        _facebookServices.Logout();
                        progressBarRunning = false;

                        return;
                    }
                    else
                    {
                        progressBarRunning = false;


                        // Declared as null first so the lambda can refer to itself when unsubscribing.
                        EventHandler<FBEventArgs<string>> userDataDelegate = null;
                        userDataDelegate = async (object dataSender, FBEventArgs<string> dataArgs) =>
                        {
                            // Removed at entry, so the profile of a later login is not handled again here.
                            _facebookServices.UserDataResponse -= userDataDelegate;
                            LogHelpers.Log($"Facebook Login Success  {dataArgs.Data}");
                            FacebookProfileModel profileData = await Common.HandleResponse(dataArgs);

                            // A null parse result ends the flow here with no toast and no logout.
                            if (profileData == null)
                                return;

                            UserDataService localDataService = new UserDataService();

                            // Clear;
                            await localDataService.ClearTokens();

                            var localPhoto = "";
                            // Every level is null-checked and the array must be non-empty; without
                            // a photo, the empty string is sent as the picture URL.
                            if (profileData.photos != null && profileData.photos.data != null && profileData.photos.data.Length > 0)
                                localPhoto = profileData.photos.data[0].picture;
                            await LinkUserdata(profileData.email, profileData.name, profileData.id, UserLinkedAccountTypeEnums.Facebook,localPhoto);
                            _facebookServices.Logout();
                        };

                        // triggered when user data response received
                        _facebookServices.UserDataResponse += userDataDelegate;

                        // Not awaited; the profile arrives through the UserDataResponse handler
                        // subscribed just above.
                        _facebookServices.RequestUserDataWithPhotosAsync(Common.GraphProfileRequest, Common.ProfileRequestData);
                    };



                }

                catch (Exception ex)
                {
                    progressBarRunning = false;


                    LogHelpers.Log($"Facebook Login Error:  {ex}");
                    _facebookServices.Logout();
                }
            };

            EventHandler loginCanceled = (sender, e) =>
            {

                LogHelpers.Log("Facebook Login Cancelled");
                _facebookServices.Logout();
                progressBarRunning = false;
            };

            EventHandler<FBEventArgs<string>> loginError = (sender, e) =>
            {
                LogHelpers.Log($"Facebook Login Error:  {e.Message}");
                _facebookServices.Logout();
                progressBarRunning = false;
            };
            _facebookServices.LoginSucceeded += loginSucceeded;
            _facebookServices.LoginCanceled += loginCanceled;
            _facebookServices.LoginError += loginError;

            // Login;

            try
            {

                // Only exceptions raised while starting the login land here; the outcomes arrive
                // through the handlers above.
                await _facebookServices.LoginAsync(Plugin.FacebookClient.Shared.FBPermissions.Email);
            }
            catch (Exception loginException)
            {
                LogHelpers.Log(loginException);
            }
            finally
            {
                // The outcome of this login has been raised, so its handlers come off the shared client.
                _facebookServices.LoginSucceeded -= loginSucceeded;
                _facebookServices.LoginCanceled -= loginCanceled;
                _facebookServices.LoginError -= loginError;
            }
        }

        /// <summary>
        /// Held in a field so that the OnLogin handler and the catch block log out through the same
        /// client.
        /// </summary>
        IGoogleClientManager _googleService;

        /// <summary>
        /// Subscribes a handler to the Google client's OnLogin event and then calls Login. The
        /// handler passes the result to HandleResponse and logs out once it completes.
        /// HandleResponse catches its own exceptions, so that logout always follows. The catch here
        /// covers only failures while subscribing or starting the login, and it clears the progress
        /// flag.
        /// </summary>
        public async void LoginWithGoogle(object obj)
        {

            progressBarRunning = true;
            _googleService = CrossGoogleClient.Current;
            try
            {

                EventHandler<GoogleClientResultEventArgs<GoogleUser>> userLoginDelegate = null;
                userLoginDelegate = async (object sender, GoogleClientResultEventArgs<GoogleUser> e) =>
                                {
                                    // Removed at entry, so a later login does not run this one's handler again.
                                    _googleService.OnLogin -= userLoginDelegate;

                                    var returnValue = await HandleResponse(e);
                                    // An error result ends the login: the progress flag is cleared and,
                                    // as for Apple, a failure other than a cancel is shown.
                                    if (returnValue != null)
                                    {
                                        progressBarRunning = false;
                                        if (returnValue.ResultDescription != "Canceled")
                                            MessagingCenter.Send(new ToastMessage { icon = "close", message = returnValue.ResultDescription }, "showToastMessage");
                                    }

                                    _googleService.Logout();
                                };
                _googleService.OnLogin += userLoginDelegate;



                _googleService.Login();
            }
            catch (Exception e)
            {
                LogHelpers.Log($"Google Login Error:  {e}");
                progressBarRunning = false;
                _googleService.Logout();

            }
        }

        /// <summary>
        /// Returns an error result for a null response, missing data or a "Canceled" message, and
        /// for an Error status that carries a message. Otherwise it clears tokens and links the
        /// Google account by email, display name, id and photo URL. Both the linking path and any
        /// caught exception return null, so null means the account reached LinkUserdata or the
        /// error was logged.
        /// </summary>
        async Task<ReturnValue<GoogleResponse<GoogleUser>>> HandleResponse(GoogleClientResultEventArgs<GoogleUser> response)
        {
            try
            {
                if (response == null || response.Data == null || response.Message == "Canceled")
                {


                    return new ReturnValue<GoogleResponse<GoogleUser>> { ResultDescription = "Canceled", StatusCode = (int)ApiStatusCodes.Error };

                }
                //  Validate;
                if (response.Message != null && response.Status == GoogleActionStatus.Error)
                {
                    return new ReturnValue<GoogleResponse<GoogleUser>> { ResultDescription = response.Message, StatusCode = (int)ApiStatusCodes.Error };
                }

                else
                {
                    var localDataService = new UserDataService();
                    // Clear;
                    await localDataService.ClearTokens();

                    await LinkUserdata(response.Data.Email, response.Data.DisplayName, response.Data.Id, UserLinkedAccountTypeEnums.Google, response.Data.PhotoUrl);

                }
                return null;
            }
            catch (Exception e)
            {
                string responsestring = "return:false" + "\r\n" + "message:" + e.Message + "\r\n";
                LogHelpers.Log(responsestring);


                return null;
            }

        }


        public async void LoginWithApple(object obj)
        {
            try
            {
                progressBarRunning = true;

                // Apple BUild NEeds A REAL IOS device , doesnt work with simulator;
                WebAuthenticatorResult authResult = await WebAuthenticator.AuthenticateAsync(
                    new Uri(ApplicationSettings.APIEndpointUrl + "/Login/SignInWithApple"),
                    new Uri("xamarinessentials://"));
                LogHelpers.Log("Apple authentication completed");

                var returnValue = await HandleAppleResponse(authResult);


                LogHelpers.Log(returnValue);


                // Null means the account was handed to LinkUserdata or an exception was logged, so
                // only explicit error results can reach the toast.
                if (returnValue != null && returnValue.StatusCode != (int)ApiStatusCodes.Ok)
                {
                    progressBarRunning = false;
                    if (returnValue.ResultDescription != "Canceled")
                    {
                        ToastMessage localToastMessageMust = new ToastMessage();
                        localToastMessageMust.icon = "close";
                        localToastMessageMust.message = returnValue.ResultDescription;
                        MessagingCenter.Send(localToastMessageMust, "showToastMessage");
                    }
                }

            }
            catch (Exception localException)
            {
                progressBarRunning = false;

                LogHelpers.Log(localException);

                if (localException.Message.Contains("Cancel") == false)
                {
                    ToastMessage localToastMessageMust = new ToastMessage();
                    localToastMessageMust.icon = "close";
                    localToastMessageMust.message = localException.Message;
                    MessagingCenter.Send(localToastMessageMust, "showToastMessage");
                    return;
                }

            }
        }
        /// <summary>
        /// Reads the callback's Properties dictionary. An "error" key becomes an error result. An
        /// "email" key leads to LinkUserdata with given_name and user_id and no photo. A missing
        /// email shows a toast and clears the progress flag.
        /// </summary>
        async Task<ReturnValue<GoogleResponse<GoogleUser>>> HandleAppleResponse(WebAuthenticatorResult response)
        {
            try
            {
                if (response == null)
                {


                    // Uses the same "Canceled" text that LoginWithApple checks for in order to
                    // stay silent.
                    return new ReturnValue<GoogleResponse<GoogleUser>> { ResultDescription = "Canceled", StatusCode = (int)ApiStatusCodes.Error };

                }
                //  Validate;
                if (response.Properties.ContainsKey("error"))
                {
                    return new ReturnValue<GoogleResponse<GoogleUser>> { ResultDescription = response.Properties["error"], StatusCode = (int)ApiStatusCodes.Error };
                }

                else
                {
                    if (response.Properties.ContainsKey("email"))
                    {
                        // If email is present but given_name or user_id is missing, the indexer
                        // throws, and the catch below logs it and returns null.
                        await LinkUserdata(response.Properties["email"], response.Properties["given_name"], response.Properties["user_id"], UserLinkedAccountTypeEnums.Apple);
                    }
                    else
                    {

                        ToastMessage localToastMessageMust = new ToastMessage();
                        localToastMessageMust.icon = "close";
                        localToastMessageMust.message = "Email Address Is Required To Login, Please Use Another Method To Login";
                        MessagingCenter.Send(localToastMessageMust, "showToastMessage");
                        progressBarRunning = false;
                    }

                }
                return null;
            }
            catch (Exception e)
            {
                string responsestring = "return:false" + "\r\n" + "message:" + e.Message + "\r\n";
                LogHelpers.Log(responsestring);
                return null;
            }

        }

        /// <summary>
        /// Final step for all three social routes. It clears tokens and sends email, provider type,
        /// provider id, photo URL and device info to SocialLoginAsync. On status 200 with a user
        /// model, it saves the user and its token, sets Settings.CurrentUser from the store by UserId and
        /// switches to the shell. Every other result shows the service's description through
        /// Common.GetMessage; exceptions are only logged.
        /// </summary>
        async Task LinkUserdata(string email, string name, string linkId, UserLinkedAccountTypeEnums type, string profilePicUrl = "")
        {
            try
            {
                UserDataService localDataService = new UserDataService();

                // Clear;
                await localDataService.ClearTokens();



                // profilePicUrl defaults to the empty string for routes that have no picture, as
                // on the Apple path.
                var resultLogin = await UserNetWorkService.SocialLoginAsync(email, type, linkId, profilePicUrl, Common.GetDeviceInfo());



                if (resultLogin.StatusCode == (int)ApiStatusCodes.Ok)
                {
                    if (resultLogin.Data.LocalUserDataModel != null)
                    {
                        // Logged only when a user model came back, so this line always records
                        // status 200.
                        LogHelpers.Log($"Social login status: {resultLogin.StatusCode}");

                        await localDataService.AddNewUser(resultLogin.Data.LocalUserDataModel);
                        Settings.AccessToken = resultLogin.Data.LocalUserDataModel.AccessToken;

                        var localUsers = await localDataService.GetUsers();
                        Settings.CurrentUser = localUsers.Find(c => c.UserId == resultLogin.Data.LocalUserDataModel.UserId);
                        OnLoginLogoutEvent.LoginComplete();

                        if (Application.Current.MainPage is AppShell)
                        {
                            ((AppShell)Application.Current.MainPage).SetTabView();
                        }
                        else
                        {
                            Application.Current.MainPage = new AppShell().InitView();

                        }


                    }
                    else
                    {

                        ToastMessage localToastMessage = new ToastMessage();
                        localToastMessage.icon = "close";
                        localToastMessage.message = Common.GetMessage(resultLogin.ResultDescription);
                        MessagingCenter.Send(localToastMessage, "showToastMessage");
                    }
                }
                else
                {

                    ToastMessage localToastMessage = new ToastMessage();
                    localToastMessage.icon = "close";
                    localToastMessage.message = Common.GetMessage(resultLogin.ResultDescription);

                    MessagingCenter.Send(localToastMessage, "showToastMessage");
                }

            }

            catch (Exception e)
            {
                string responsestring = "return:false" + "\r\n" + "message:" + e.Message + "\r\n";
                LogHelpers.Log(responsestring);
    
            }

        }




        /// <summary>
        /// Like the other navigation methods, does nothing until RootPage is set.
        /// </summary>
        public async void GotoRegister(object obj)
        {

            if (rootPage != null)
            {

                await rootPage.Navigation.PushAsync(new RegistrationPage1());
            }
        }

    }
}
