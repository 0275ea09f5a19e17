/*
 * Backs an account-detail screen: SetData copies a UserModel into bindable fields, and commands
 * handle saving, logout, photo upload, profile-picture preview, QR navigation and country/city
 * autocomplete popups. Setters mostly go through SetProperty, and two of them also raise change
 * notifications for read-only properties computed from their backing fields. The autocomplete
 * handlers and ShowHideLabel work on controls of the page held in rootPage, which also hosts the
 * popups, so RootPage should be assigned before those commands run. Both constructors build the
 * core commands through InitializeCommands, while the popup and QR commands are created lazily on
 * first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Mobile.Controls;
using Mobile.DataService;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Project.Models.API.User;
using Project.Models.Enums_;
using Project.Models.Models;
using Project.UtilityLibary.URLS;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels
{
    public class AccountDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Write-only through ViewOnly; IsControlVisible reads its inverse on every access.
        /// </summary>
        bool _viewOnly;

        public bool ViewOnly
        {
            set { SetProperty(ref _viewOnly, value); }
        }
        public bool IsControlVisible => _viewOnly == false;

        bool _isEditable;

        public bool IsEditable
        {
            set { SetProperty(ref _isEditable, value); }
        }

        int _id;

        public int Id
        {
            set { SetProperty(ref _id, value); }
        }

        string _guid;

        public string Guid
        {
            set { SetProperty(ref _guid, value); }
        }

        string _ProfilePicturePath;

        public string ProfilePicturePath
        {
            // ProfilePictureSource has no setter and is computed from this field, so its change is
            // raised here to make bindings re-read it.
            set { SetProperty(ref _ProfilePicturePath, value); OnPropertyChanged(nameof(ProfilePictureSource)); }
        }

        public ImageSource ProfilePictureSource => URLClass.GetImageSource(_ProfilePicturePath);

        string _TouristId;

        public string TouristId
        {
            // DisplayTouristId is built from this field, so its change is raised alongside.
            set { SetProperty(ref _TouristId, value); OnPropertyChanged(nameof(DisplayTouristId)); }
        }

        string _FullName;

        public string FullName
        {
            get { return _FullName; }
            set { SetProperty(ref _FullName, value); }
        }

        string _GenderEnum;

        /// <summary>
        /// Returns the same backing string as GenderEnum.
        /// </summary>
        public string Gender => _GenderEnum;

        public string GenderEnum
        {
            get { return _GenderEnum; }
            set { SetProperty(ref _GenderEnum, value); }
        }

        int? _Age;

        public int? Age
        {
            set { SetProperty(ref _Age, value); }
        }

        string _Mobile;

        public string Mobile
        {
            get { return _Mobile; }
            set { SetProperty(ref _Mobile, value); }
        }

        string _Email;

        public string Email
        {
            get { return _Email; }
            set { SetProperty(ref _Email, value); }
        }

        string _Country;

        public string Country
        {
            get { return _Country; }
            set { SetProperty(ref _Country, value); }
        }
            
        string _TownCity;

        public string TownCity
        {
            get { return _TownCity; }
            set { SetProperty(ref _TownCity, value); }
        }

        string _Address;

        public string Address
        {
            get { return _Address; }
            set { SetProperty(ref _Address, value); }
        }
             

        /// <summary>
        /// For example, TouristId "A12" gives "Tourist ID# A12"; a null id gives "Tourist ID# "
        /// because string concatenation treats null as empty.
        /// </summary>
        public string DisplayTouristId => "Tourist ID# " + _TouristId;

        public AccountDetailViewModel()
        {
            InitializeCommands();
        }
        /// <summary>
        /// Builds the commands first, then fills the fields from m; a null m leaves every field at
        /// its default.
        /// </summary>
        public AccountDetailViewModel(UserModel m)
        {
            InitializeCommands();
            SetData(m);
        }

        /// <summary>
        /// A null m changes nothing, so earlier values stay. FullName joins the names with one
        /// space: "Ann" and "Lee" give "Ann Lee", and a null LastName gives "Ann " with a trailing
        /// space.
        /// </summary>
        public void SetData(UserModel m)
        {
            if (m != null)
            {
                Id = m.Id;
                Guid = m.Guid;
                ProfilePicturePath = m.ProfilePicturePath;
                TouristId = m.TouristId;
                FullName = m.FirstName + " " + m.LastName;
                GenderEnum = m.GenderEnum;
                Age = m.Age;
                Mobile = m.Mobile;
                Email = m.Email;
                Country = m.Country;
                TownCity = m.TownCity;
                Address = m.Address;
            }
        }

        /// <summary>
        /// Starts true; SaveDetails sets it false for the duration of the update call so bound
        /// buttons can be disabled.
        /// </summary>
        bool areButtonsEnabled = true;

        public bool AreButtonsEnabled
        {
            get { return areButtonsEnabled; }
            set { SetProperty(ref areButtonsEnabled, value); }
        }

        /// <summary>
        /// Show/Hide label depending of if the entry has text
        /// if has text then show the label or else hide 
        /// </summary>
        public Action<BorderlessEntry, Label> ShowHideLabel { set; get; }

        public Command countriesPopupCommand { set; get; }
        /// <summary>
        /// Created on first read and cached in countriesPopupCommand; since that property has a
        /// public setter, it can be replaced from outside.
        /// </summary>
        public Command CountriesPopupCommand => countriesPopupCommand ?? (countriesPopupCommand = new Command(OpenCountriesPopup));
        async void OpenCountriesPopup()
        {
            // Calls the country autocomplete API with an empty query; the callback's value is
            // compared to the literal "Nothing Inputted", which is treated as failure and shows a
            // server error message.
            await ServicesLayer.IApiPublicServices.Instance.AutoCompleteCountryAPI("",
                async (val) => {
                    if (val != "Nothing Inputted")
                    {
                        // Falls back to a new AccountDetailPage instance when rootPage is not one,
                        // in which case the entry written to belongs to that new instance rather
                        // than rootPage.
                        AccountDetailPage accDetailPage = rootPage as AccountDetailPage ?? new AccountDetailPage();

                        BorderlessEntry entry = accDetailPage._countryEntry;

                        // The entry first receives the API value; either popup callback then
                        // overwrites it with the chosen string, and only the first callback also
                        // removes the loading popup.
                        entry.Text = val;
                    await DisplayPopup.Instance.AutoCompleteCountry(async (s) =>
                        {
                            entry.Text = s;

                            await DisplayPopup.Instance.RemoveLoadingPopup();
                    }, (s) =>
                    {
                        entry.Text = s;
                        }, rootPage);
                    }
                    else
                    {
                        await DisplayPopup.Instance.DisplayMessage("Server Error", "Error occured while getting data");
                    }
                }, rootPage);
        }

        public Command citiesPopupCommand { set; get; }
        /// <summary>
        /// Same lazy caching as CountriesPopupCommand, kept in citiesPopupCommand.
        /// </summary>
        public Command CitiesPopupCommand => citiesPopupCommand ?? (citiesPopupCommand = new Command(OpenCitiesPopup));
        /// <summary>
        /// Mirrors OpenCountriesPopup for the town/city entry, using the cities API and
        /// AutoCompleteCitiesRD.
        /// </summary>
        async void OpenCitiesPopup()
        {
            await ServicesLayer.IApiPublicServices.Instance.AutoCompleteCitiesAPI("",
                async (val) =>
                {
                    if (val != "Nothing Inputted")
                    {
                        AccountDetailPage accDetailPage = rootPage as AccountDetailPage ?? new AccountDetailPage();

                        BorderlessEntry entry = accDetailPage._townCityEntry;

                        entry.Text = val;
                        await DisplayPopup.Instance.AutoCompleteCitiesRD(async (s) => {
                            entry.Text = s;

                            await DisplayPopup.Instance.RemoveLoadingPopup();
                        }, (s) => {
                            entry.Text = s;
                        }, rootPage);
                    }
                    else
                    {
                        await DisplayPopup.Instance.DisplayMessage("Server Error", "Error occured while getting data");
                    }
                }, rootPage);
        }

        Command qrCodeCommand;
        public Command QRCodeCommand => qrCodeCommand ?? (qrCodeCommand = new Command(ToQrPage));
        /// <summary>
        /// Calls BaseViewPages.ShowQrScanner with this view model as the sender.
        /// </summary>
        void ToQrPage(object selectedItem)
        {
            // Navigate to our QR scanning page
            Views.BaseViewPages.ShowQrScanner(this, EventArgs.Empty);
        }
        /// <summary>
        /// Builds a new list on each read from the names of the Gender enum members, ordered by
        /// their underlying values as Enum.GetValues returns them.
        /// </summary>
        public IList<string> GenderList => Enum.GetValues(typeof(Gender)).Cast<Gender>().Select(x => x.ToString()).ToList();

        Page rootPage;

        public Page RootPage
        {
            set { rootPage = value; }
        }

        public Command SaveCommand { set; get; }
        public Command LogoutCommand { set; get; }
        /// <summary>
        /// Sends the backing fields, not a fresh read of the page, so the request holds whatever
        /// the bindings last wrote. A null Age becomes an empty string through Nullable ToString.
        /// Email, Id and Guid are not among the values passed.
        /// </summary>
        public async void SaveDetails(object obj)
        {
            AreButtonsEnabled = false;

            ReturnValue returnValue = await ApiServices.UpdateUserDetailsAPI(
                UserData.UpdateUserInfoParameters(
                    _ProfilePicturePath,
                    _FullName,
                    _GenderEnum,
                    _Age.ToString(),
                    _Mobile,
                    _Address,
                    _TownCity,
                    _Country));

            AreButtonsEnabled = true;
        }

        private Command showProfilePicCommand { set; get; }
        public Command ShowProfilePicCommand => showProfilePicCommand ?? (showProfilePicCommand = new Command(ShowProfilePic));
        public async void ShowProfilePic(object o)
        {
            // Builds the image source from the current path the same way ProfilePictureSource
            // does.
            await DisplayPopup.Instance.DisplayProfilePic(URLClass.GetImageSource(_ProfilePicturePath));
        }

        public Command UploadImageCommand { set; get; }
        /// <summary>
        /// Without a connection only an error message is shown; otherwise the loading popup is
        /// shown, a photo is picked and uploaded, and the loading popup is removed at the end of
        /// the connected path.
        /// </summary>
        public async void UploadImage(object obj)
        {
            if (ConnectionModel.CheckConnection())
            {
                MediaFile file = null;

                // Queued on the main thread and not awaited, so this method goes on to the
                // permission check while the popup opens.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayPopup.Instance.DisplayLoading();
                });

                // Both photo-library permission and pick support are required; if either fails, no
                // picker opens and control goes straight to removing the loading popup.
                if (await ImageService.GetPhotoLibraryPermission() && Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
                {

                    file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync();

                    if (file != null)
                    {

                        // The using declaration disposes the stream at the end of the enclosing if
                        // block, after the upload call completes.
                        using var picture = file.GetStream();
                        ReturnValue returnValue = await ApiServices.UpdateUserDetailsAPI(new Project.Models.Models.ImageFile { ImageSource = picture });

                        // A Status above zero counts as success; the user details are then fetched
                        // again so ProfilePicturePath, and through it ProfilePictureSource, take
                        // the server's new path.
                        if (returnValue.Status > 0)
                        {
                            ReturnValue<UserModel> details = await ApiServices.GetUserDetailsAPI();
                            ProfilePicturePath = details.Value.ProfilePicturePath;

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await DisplayPopup.Instance.DisplayMessage("Info", "Profile picture uploaded! Please wait for a while. The profile picture will update in the next 30 minutes. You can close the application fully and reopen to take effect the changes.");
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await DisplayPopup.Instance.DisplayMessage("Error", returnValue.Message);
                            });
                        }
                    }
                }

                // Reached on every connected path, including a denied permission or a null file,
                // so the loading popup opened earlier is removed.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayPopup.Instance.RemoveLoadingPopup();
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayPopup.Instance.DisplayMessage("Oops", "No Internet Connection.");
                });
            }
        }

        /// <summary>
        /// Loads the stored user rows and calls DeleteAllAsync once per row, so with zero rows no
        /// delete is called; the login page is then set as the current page.
        /// </summary>
        public async void Logout(object obj)
        {

            await DisplayPopup.Instance.DisplayLoading();

            var userDbData = await UserData.Instance.GetAllUserData;

            foreach (var item in userDbData)
            {
                await UserData.Instance.DeleteAllAsync();
            }

            await DisplayPopup.Instance.RemoveLoadingPopup();

            baseApplication.SetLoginPage();
        }

        /// <summary>
        /// Called from both constructors so each command property is set before the view binds to
        /// it.
        /// </summary>
        void InitializeCommands()
        {
            LogoutCommand = new Command(Logout);

            SaveCommand = new Command(SaveDetails);

            UploadImageCommand = new Command(UploadImage);

            // Sets the private backing property, so ShowProfilePicCommand returns this instance
            // instead of creating one lazily.
            showProfilePicCommand = new Xamarin.Forms.Command(ShowProfilePic);

            // The label is visible while the entry has focus or holds text, and hidden only when
            // the entry is unfocused and its text is null or empty.
            ShowHideLabel = (BorderlessEntry entry, Label label) =>
            {
                // this must wait so that the text property is updated first or it will always say is null or empty
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (entry.IsFocused)
                    {
                        label.IsVisible = true;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(entry.Text))
                        {
                            label.IsVisible = false;
                        }
                        else
                        {
                            label.IsVisible = true;
                        }
                    }
                });
            };
        }
    }
}
