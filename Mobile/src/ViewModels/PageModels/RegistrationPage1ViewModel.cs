using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Mobile.Resource;
using Mobile.Helpers;
using Rg.Plugins.Popup.Services;
using Project.Models.Models;
using Mobile.Models;
using Project.Models.Enums_;
using Project.Models.Enums;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Xamarin.Essentials;
using Mobile.Resource.Roots.PopupPages;
using Mobile.Views.Tasks.Roots;
using Mobile.Views.ViewPages.Registration;


namespace Mobile.ViewModels.PageModels
{
    public class RegistrationPage1ViewModel : BaseViewModel
    {
        #region Fields
        bool _isBusy, _areButtonsEnabled;
        string _mobileNumber, _Email, _genderEnum;
        string _username, _password, _confirmpassword, _smsCode;
        UserLinkedAccountTypeEnums? _registeredByUserType;
        string _fullName, _linkId, _age, _gender;
        bool _useEmail;
        Command _resend_sms_code, _useMobileCmd, _useEmailCmd, _nextPageCmd;
        Page _RootPage1;

        Page _RootPage2;
        Command _registerCommand;
        #endregion

        #region Attributes
        public bool IsBusy
        { get => _isBusy; set => SetProperty(ref _isBusy, value, "IsBusy"); }

        public string IconLogoPath => ImagePath.LOGO;

        public string FullName
        { get => _fullName; set => SetProperty(ref _fullName, value, nameof(FullName)); }


        bool areButtonsEnabled 
        {
            get => _areButtonsEnabled;
            set 
            {
                SetProperty(ref _areButtonsEnabled, value, nameof(areButtonsEnabled));
                NextPageCommand?.ChangeCanExecute(); }
        }

        public bool AreButtonsEnabled
        { get => areButtonsEnabled; set => areButtonsEnabled = value; }

        public string MobileNumber
        {
            get => _mobileNumber;
            set
            {
                if (SetProperty(ref _mobileNumber, value, nameof(MobileNumber)))
                {
                    if (!string.IsNullOrEmpty(_mobileNumber) && _mobileNumber.First() == '0')
                        SetProperty(ref _mobileNumber, value.Remove(0, 1), nameof(MobileNumber));
                }
            }
        }

        public string Email
        {
            get => _Email;
            set
            {
                if (SetProperty(ref _Email, value, nameof(Email)))
                {
                    _Email = CommonHelper.VerifyEmail(value);
                    if (!string.IsNullOrEmpty(_Email))
                        SetProperty(ref _Email, value, nameof(Email));
                }
            }
        }

        public string Username
        { get => _username; set { SetProperty(ref _username, value, nameof(Username)); NextPageCommand?.ChangeCanExecute(); } }


        public string Password
        { get => _password; set { SetProperty(ref _password, value, nameof(Password)); NextPageCommand?.ChangeCanExecute(); } }

        public string ConfirmPassword
        { get => _confirmpassword; set { SetProperty(ref _confirmpassword, value, nameof(ConfirmPassword)); NextPageCommand?.ChangeCanExecute(); } }

        public string SmsCode
        { get => _smsCode; set { SetProperty(ref _smsCode, value, nameof(SmsCode)); NextPageCommand?.ChangeCanExecute(); } }

        public UserLinkedAccountTypeEnums? RegistrationType
        { get => _registeredByUserType; set { SetProperty(ref _registeredByUserType, value, nameof(RegistrationType)); } }


        public string LinkId
        { get => _linkId; set => SetProperty(ref _linkId, value, nameof(LinkId)); }

        public string Age
        { get => _age; set { SetProperty(ref _age, value, nameof(Age)); NextPageCommand?.ChangeCanExecute(); } }

        string country;
        public string Country
        {
            get => country;
            set { SetProperty(ref country, value, nameof(Country)); NextPageCommand?.ChangeCanExecute(); }
        }

        string city;
        public string City
        {
            get => city;
            set { SetProperty(ref city, value, nameof(City)); NextPageCommand?.ChangeCanExecute(); }
        }

        public string Gender
        { get => _gender; set { SetProperty(ref _gender, value, nameof(Gender)); NextPageCommand?.ChangeCanExecute(); } }

        string _GenderEnum
        { get => _genderEnum; set { SetProperty(ref _genderEnum, value, nameof(GenderEnum)); NextPageCommand?.ChangeCanExecute(); } }

        public string GenderEnum
        { get => _genderEnum; set => SetProperty(ref _genderEnum, value, nameof(GenderEnum)); }

        public bool _UseEmail
        { get => _useEmail; set => SetProperty(ref _useEmail, value, nameof(_UseEmail)); }

       

        Command _countriesPopupCommand;
        public Command countriesPopupCommand { get => _countriesPopupCommand; set => _countriesPopupCommand = value; }

        public Command CountriesPopupCommand
        {
            get
            {
                if (this._countriesPopupCommand != null) return this._countriesPopupCommand;

                return this._countriesPopupCommand = new Command(OpenCountriesPopup);
            }
        }

        async void OpenCountriesPopup()
        {
            await StoreList("Countries", "countries");
            var countriesResult = (await Xamarin.Essentials.SecureStorage.GetAsync("countries"))?.Split(',');

            if (!CommonHelper.AreValidNavParameters(countriesResult)) return;

            var parameters = new Dictionary<string, object>() {
                { "isMultiSelect", false },
                { "popupTitle", Commons.Customized_Country_Lang },
                { "search", true },
                { "data",  countriesResult },
              };

            await NavigationMethods.PopPopupAsync(page: new PopupPageWithTitleAndSearchBar(), onDisappearingEvent: () =>
            {
                var items = CacheDataHelper.GetValue("ChosenMultiSelectableItems") as List<string>;
                if (items != null && items.Any())
                    this.Country = items.FirstOrDefault().Replace(" ", "_");
            }, parameters: parameters);
        }

        Command _citiesPopupCommand;
        public Command citiesPopupCommand { get => _citiesPopupCommand; set => _citiesPopupCommand = value; }

        public Command CitiesPopupCommand
        {
            get
            {
                if (this._citiesPopupCommand != null) return this._citiesPopupCommand;

                return this._citiesPopupCommand = new Command(OpenCitiesPopup);
            }
        }

        async void OpenCitiesPopup()
        {
            await StoreList("Cities", Country + "_cities");
            var citiesResult = (await Xamarin.Essentials.SecureStorage.GetAsync(Country + "_cities"))?.Split(',');

            if (!CommonHelper.AreValidNavParameters(citiesResult)) return;

            var parameters = new Dictionary<string, object>() {
                { "isMultiSelect", false },
                { "popupTitle", Commons.Customized_City_Lang },
                { "search", true },
                { "data", citiesResult }
              };

            await NavigationMethods.PopPopupAsync(page: new PopupPageWithTitleAndSearchBar(), onDisappearingEvent: () =>
            {
                var items = CacheDataHelper.GetValue("ChosenMultiSelectableItems") as List<string>;
                if (items != null && items.Any())
                    this.City = items.FirstOrDefault().Replace(" ", "_");
            }, parameters: parameters);
        }

        /// <summary>
        /// Stores the backend's public list, comma-joined, under the key a picker reads; a failed
        /// look-up keeps what was stored.
        /// </summary>
        static async System.Threading.Tasks.Task StoreList(string list, string key)
        {
            var names = await ServicesLayer.IApiPublicServices.Instance.NamesAsync(list, string.Empty);
            if (names != null)
                await Xamarin.Essentials.SecureStorage.SetAsync(key, string.Join(",", names));
        }

        public bool IsUseEmail
        {
            get => _useEmail;
            set{

                if (SetProperty(ref _useEmail, value, nameof(IsUseEmail)))
                {
                    if (value)
                        SetProperty(ref _mobileNumber, null, nameof(MobileNumber));
                    else
                        SetProperty(ref _Email, null, nameof(Email));
                }
            }
        }
        public string Icon_username=> IconFont.PhoneAlt;
        public int EmailButtonBorderWidth => (_useEmail == true) ? 3 : 0;
        public int MobileButtonBorderWidth => (_useEmail == true) ? 0 : 3;
        public string UsernamePlaceholder => (_useEmail == true) ? Resource.Resources.Email : Resource.Resources.Username;

        public Keyboard UsernameKeyboard => (_useEmail == true) ? Keyboard.Email : Keyboard.Numeric;
        
        public Command UseEmailCommand
        {
            get => _useEmailCmd;
            set => _useEmailCmd = value;
        }

        public Command UseMobileCommand
        {
            get => _useMobileCmd;
            set => _useMobileCmd = value;
        }

        public Command NextPageCommand
        {
            get => _nextPageCmd;
            set { _nextPageCmd = value; _nextPageCmd.ChangeCanExecute(); }
        }

        public async void UseEmail(object obj)
        {
            RegistrationPage1 registrationPage = (RegistrationPage1)RootPage1;
            registrationPage.ResetPadding();
            registrationPage.Email_Padding();
            _useEmail = (bool)obj;
            OnPropertyChanged(nameof(EmailButtonBorderWidth));
            OnPropertyChanged(nameof(MobileButtonBorderWidth));
            OnPropertyChanged(nameof(UsernamePlaceholder));
            OnPropertyChanged(nameof(UsernameKeyboard));
            registrationPage.bottomBarTabItemLayout.IsVisible = true;
            registrationPage.buttomAndFormTabsLayout.IsVisible = false;
            if ((!String.IsNullOrEmpty(MobileNumber)) && ((bool)obj == true))
            {
                Email = String.Empty;
                this.MobileNumber = String.Empty;
                this.Username = String.Empty;
                OnPropertyChanged(nameof(Email));
                OnPropertyChanged(nameof(MobileNumber));
            }

        }

        public async void UseMobile(object obj)
        {
            RegistrationPage1 registrationPage = (RegistrationPage1)RootPage1;
            registrationPage.ResetPadding();
            _useEmail = (bool)obj;
            OnPropertyChanged(nameof(EmailButtonBorderWidth));
            OnPropertyChanged(nameof(MobileButtonBorderWidth));
            OnPropertyChanged(nameof(UsernamePlaceholder));
            OnPropertyChanged(nameof(UsernameKeyboard));
            registrationPage.bottomBarTabItemLayout.IsVisible = false;
            registrationPage.buttomAndFormTabsLayout.IsVisible = true;
            if ((!String.IsNullOrEmpty(Email)) && ((bool)obj == false))
            {
                Email = String.Empty;
                this.MobileNumber = String.Empty;
                this.Username = String.Empty;
                OnPropertyChanged(nameof(this.MobileNumber));
                OnPropertyChanged(nameof(Email));
            }
        }

        public async void NextPage(object obj)
        {
            string ValidEmailOrPhone="";
            _GenderEnum = (Gender == Commons.Customized_Male_Lang) ? "1" : "2";
            if ((bool)obj == false)
                ValidEmailOrPhone = CommonHelper.VerifyMobileNumber(MobileNumber, CommonHelper.CountryMobileRegex.EG);
            else ValidEmailOrPhone = CommonHelper.VerifyEmail(Email);
            if(string.IsNullOrEmpty(ValidEmailOrPhone))
            {
                UserDialogs.Instance.ErrorToast("Invalid Email or Phone");
            }
            else
            { 
                if (Age != null && Age.All(char.IsNumber) && int.TryParse(Age, out _))
                    await NavigationMethods.PushPopupAsync(this.RootPage2);
                else
                {
                    UserDialogs.Instance.ErrorToast("Warning","You Must Enter Your age as Number",4000);
                }
            }
        }
        public void EntryCompleted(object sender, EventArgs e)
        {
            this.NextPage(true);
        }

        public Page RootPage1
        {
            get => _RootPage1;
            set => _RootPage1 = value;
        }

        public List<Project.Models.Enums_.Gender> GenderList => Constants.GetStringList<Project.Models.Enums_.Gender>();

        Command _verifyCode;
        public Command RegisterCommand
        {
            get => _registerCommand;
            set => _registerCommand = value;
        }

        public Page RootPage2
        {
            get => _RootPage2;
            set => _RootPage2 = value;
        }
        public async void Register(object obj)
        {
            this.SmsCode = this.RootPage2 == null ? "" : (this.RootPage2 as RegistrationPage2).code;
            if (!this.AreButtonsEnabled) return;

            IsBusy = true;

            if (_useEmail) Email = CommonHelper.VerifyEmail(Email);
            else MobileNumber = CommonHelper.VerifyMobileNumber(MobileNumber, CommonHelper.CountryMobileRegex.EG);

            if ((!(string.IsNullOrEmpty(this.Username) || this.Username is null)) &&
              (!(string.IsNullOrEmpty(this.Password)) || string.IsNullOrEmpty(this.ConfirmPassword)) &&
              (!(string.IsNullOrEmpty(this.FullName)) && !(string.IsNullOrEmpty(this.Age))))
            {
                var networkcheck = Connectivity.ConnectionProfiles;
                if (networkcheck.Contains(ConnectionProfile.WiFi) || networkcheck.Contains(ConnectionProfile.Cellular))
                {
                    if (this.Password == this.ConfirmPassword && !String.IsNullOrEmpty(this.Password) && !String.IsNullOrEmpty(this.ConfirmPassword)
                        && ((this.Email !=null) || (this.MobileNumber != null)))
                    {
                        _isBusy = true;

                        var result = await MobileApiLogic.registerUser(Username, Password, VerifyNumber(ContextProvider.countryCode)+Username, _smsCode, FullName, int.Parse(Age), _registeredByUserType);

                        _isBusy = false;
                        if (!result.IsError)
                        {
                            var redirectTo = new TasksPage(CacheDataHelper.GetValue("appSession") as string);
                            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(redirectTo);
                        }
                        else
                        {
#if DEBUG
                            await App.Current.MainPage.DisplayAlert("Warning", result.Message, "ok");
#endif
                            UserDialogs.Instance.ErrorToast("Warning", result.Message, 4000);
                        }
                    }
                }
            }

            _isBusy = IsBusy = false;
        }

        private void VerifyCode(string s)
        {
            if (_verifyCode.CanExecute(null))
            {
                _verifyCode.Execute(null);
                return;
            }

            LinkId = s;
        }

        private void EnableButton()
        {
            _resend_sms_code.ChangeCanExecute();
            _verifyCode.ChangeCanExecute();
        }

        private void RegisterOnEntryCompleted(string s)
        {
        }

        private void RegisterOnAge()
        {
            if((int.Parse(Age)>13 && int.Parse(Age) < 200))
                this.RegisterOnEntryCompleted("");
            else
                UserDialogs.Instance.ErrorToast("Warning", "You Are Too Young or Too old :).", 4000);
            
        }
        #endregion
    }
}
