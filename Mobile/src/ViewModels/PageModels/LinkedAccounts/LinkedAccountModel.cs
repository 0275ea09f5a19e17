/*
 * Represents one linked-account row for a single account type and derives every display property
 * from its current record, where a null record means the type is not linked. Both `Type` and
 * `parent` must be set before either command runs, because the link, unlink, verify and provider
 * steps all go through the parent. `LinkCommand` does one of two things. When linked, it clears
 * the session user, removes the record and clears the row. When not linked, it starts a Facebook
 * or Google sign-in by subscribing a one-shot handler to the plugin event and then asking the
 * parent to begin login. That handler saves the new link and sets the record.
 * `ToVerifyPageCommand` opens a modal verification popup and replaces the record with whatever the
 * parent returns for the popup's response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Newtonsoft.Json.Linq;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Project.Models.API.User;
using Project.Models.Enums;
using Project.Models.Mappings;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using Project.Models.ResponseModels.LinkedAccount;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.LinkedAccounts
{
    public partial class LinkedAccountModel:BaseViewModel
    {
        /// <summary>
        /// Assigned only when a Facebook link starts; held so the completion handler can
        /// unsubscribe itself.
        /// </summary>
        IFacebookClient _facebookServices;
        IGoogleClientManager _googleService;

        /// <summary>
        /// Selects the description text, whether a verify button can show, which `User` property
        /// unlink clears, and which provider flow linking runs.
        /// </summary>
        UserLinkedAccountTypeEnums _type;
        public UserLinkedAccountTypeEnums Type { set { _type = value; } }
        /// <summary>
        /// Supplies Navigation, the user service, the email account list and the provider login
        /// triggers.
        /// </summary>
        LinkedAccountsViewModel _parent;
        public LinkedAccountsViewModel parent { set { _parent = value; } }

        /// <summary>
        /// Set through `_ToggleButton`; `ToggleButton` invokes it directly with no null check.
        /// </summary>
        Action<bool> _OnButton;
        public Action<bool> _ToggleButton { set { _OnButton = value; } }
        void ToggleButton(bool enable) => _OnButton(enable);

        UserLinkedAccountDto accountDto;
        /// <summary>
        /// Every change of the record goes through here, so one assignment raises change
        /// notifications for all derived display properties and the row refreshes as a whole.
        /// </summary>
        UserLinkedAccountDto _dto { set {
                accountDto = value;
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(IsLinked));
                OnPropertyChanged(nameof(IsVerified));
                OnPropertyChanged(nameof(LinkButtonText));
                OnPropertyChanged(nameof(LinkedButtonColor));
                OnPropertyChanged(nameof(ShowVerifyButton));
                OnPropertyChanged(nameof(DisplayTextHeight));
            } }
        public UserLinkedAccountDto dto { get => accountDto; set { _dto = value; } }

        /// <summary>
        /// A null value leaves the stored flag untouched but still refreshes `DisplayTextHeight`;
        /// nothing happens to the flag while the row is unlinked.
        /// </summary>
        public bool? IsVerified { set{
                if (accountDto != null && value.HasValue)
                    accountDto.IsVerified = value.Value;
                OnPropertyChanged(nameof(DisplayTextHeight));
            } }

        public string Description => _type.ToString();
        /// <summary>
        /// Null when unlinked or when the record has no name or email.
        /// </summary>
        public string Text => accountDto!=null && accountDto.LinkNameOrEmail != null ? accountDto.LinkNameOrEmail : null;
        public bool IsLinked => accountDto != null;
        public string LinkButtonText => IsLinked ? Extrapolate("Unlink Account") : Extrapolate("Link Account");
        public string LinkedButtonColor => IsLinked ? "#E91E63" : "#37B34A";
        /// <summary>
        /// True only for a linked EMAIL record that is not verified; an unlinked or verified row
        /// hides the button.
        /// </summary>
        public bool ShowVerifyButton => accountDto!=null && _type==UserLinkedAccountTypeEnums.EMAIL && accountDto.IsVerified != true;
        /// <summary>
        /// An unverified record gives a 1-star row and anything else gives 2 stars; when unlinked,
        /// `accountDto?.IsVerified` is null, null == false is false, so the row gets 2 stars.
        /// </summary>
        public GridLength DisplayTextHeight => accountDto?.IsVerified == false? new GridLength(1, GridUnitType.Star) : new GridLength(2, GridUnitType.Star);

        Command toVerifyPageCommand;
        /// <summary>
        /// A new Command is built and stored in the field on every read.
        /// </summary>
        public Command ToVerifyPageCommand => toVerifyPageCommand=new Command(
            execute:(o) =>
            {
                ToVerifyPage(o);
            }
            );

        /// <summary>
        /// The popup's result is wrapped in `ReturnValue`. Only when that carries a response is the
        /// returned account converted and handed to the parent, and the parent's returned record
        /// becomes this row's record.
        /// </summary>
        async void ToVerifyPage(object o)
        {
            var viewModel = new VerificationCodeViewModel(linkedAccount: this);
            var resp = await _parent.Navigation.PushModalAsync(new PopupViews.Verification(viewModel));
            var newAcc = new ReturnValue<Project.Models.API.User.AddLinkedAccountResponse>(resp);
            if (newAcc?.response != null)
            {
                var dto = dto2Dto(newAcc.response.linkedAccount);
                _dto = _parent.updateEmailAccounts(dto);
            }
        }
        Command linkCommand;
        public Command LinkCommand => linkCommand=new Command(
            execute:(selectedItem)=>LinkUnlink(selectedItem)  
            );
        async void LinkUnlink(object selectedItem)
        {
            if(IsLinked)
            {
                // Reflection finds the session user's property named by `GetProp` for this type;
                // it is cleared, with the row, only once the server has removed the link.
                var prop = typeof(User).GetProperty(_type.GetProp());

                var res = await _parent._User.RemoveLinkedAccountAsync(accountDto);

                // Only EMAIL records are dropped from the parent's email list, and only after a
                // successful response.
                if (_type == UserLinkedAccountTypeEnums.EMAIL)
                {
                    if (res != null && res.IsSuccess)
                    {
                        await _parent._LinkedAccounts.EmailAccounts.Remove(accountDto);
                    }
                }
                if (res != null && res.IsSuccess)
                {
                    prop.SetValue(SessionGlobal._User, null);
                    _dto = null;
                }

                Device.RuntimePlatform.ShowSnackBar($"{_type.ToString()} account unlinked: {res}");
                OnPropertyChanged(nameof(LinkButtonText));
                OnPropertyChanged(nameof(LinkedButtonColor));
            }
            else
            {
                // The provider flows below are started without awaiting, so this message appears
                // before sign-in completes.
                Device.RuntimePlatform.ShowSnackBar($"Linking {_type.ToString()} Account to {SessionGlobal._User.Person.DisplayName}..");
                if (_type == UserLinkedAccountTypeEnums.ANDROID || _type == UserLinkedAccountTypeEnums.IPHONEIDFA)
                {

                }
                else if (_type == UserLinkedAccountTypeEnums.FACEBOOK)
                {
                    LinkFB();
                }
                else if (_type == UserLinkedAccountTypeEnums.GOOGLE)
                {
                    LinkGoogle();
                }
                else if(_type==UserLinkedAccountTypeEnums.APPLE)
                {
                    LinkApple();
                }
                return;
            }
        }
        
        async void LinkFB()
        {
            _facebookServices = CrossFacebookClient.Current;
            // Declared as null first so the lambda can refer to itself when unsubscribing.
            EventHandler<FBEventArgs<string>> userDataDelegate = null;
            userDataDelegate = async (object sender, FBEventArgs<string> e) =>
            {
                // Unsubscribing at entry makes the handler run once per link attempt, whatever the
                // status. Statuses other than Completed change nothing.
                _facebookServices.OnUserData -= userDataDelegate;
                switch (e.Status)
                {
                    case FacebookActionStatus.Completed:
                        string fb_id = "id";
                        string name = "name";
                        string email = "email";

                        var data = JObject.Parse(e.Data);
                        // `Convert.ToString` of a missing key gives an empty string. For name "Ann
                        // Lee Smith", `FirstName` becomes "Ann" and `LastName` "Lee Smith".
                        var source = new
                        {
                            fb_id = System.Convert.ToString(data[fb_id]),
                            name = System.Convert.ToString(data[name]),
                            email = System.Convert.ToString(data[email])
                        };

                        // The request combines the provider's data with the session's user id,
                        // token and device values.
                        var linkedAccount = new AddLinkedAccountRequest
                        {
                            UserId = SessionGlobal.userId,
                            linkedAccount = new UserLinkedAccountDto
                            {
                                UserId = SessionGlobal.userId,
                                site = UserLinkedAccountTypeEnums.FACEBOOK.GetProp(),
                                account_id = source.fb_id,
                                LinkNameOrEmail = source.email
                            },
                            headers = new HeadersDto
                            {
                                access_token = SessionGlobal.access_token,
                                Device_Serial_Number = SessionGlobal.device_serial,
                                device_application_version = SessionGlobal.device_application_version,
                                PushNotificationToken = SessionGlobal.device_push_notification_token
                            },
                            user = new ProfileDto
                            {
                                email = source.email,
                                username = source.name,
                                FirstName = source.name.Split(' ')[0],
                                LastName = source.name.Contains(" ") ? source.name.Substring(source.name.IndexOf(' ') + 1) : string.Empty
                            }
                        };
                        // Once saved, the row is set from the request's own record.
                        if ((await SessionGlobal.db.Linked_Accounts.AddLinkedAccount(linkedAccount)).IsSuccess)
                            dto = dto2Dto(linkedAccount.linkedAccount);
                        break;
                }
            };
            // Subscribing before the parent starts login ensures the completion event is not
            // missed.
            this._facebookServices.OnUserData += userDataDelegate;
            await _parent.LinkFB();
        }
        
        /// <summary>
        /// Follows the same one-shot subscribe-then-trigger pattern as the Facebook flow, but reads
        /// id, email and names directly from the Google user.
        /// </summary>
        async void LinkGoogle()
        {
            _googleService = CrossGoogleClient.Current;
            EventHandler<GoogleClientResultEventArgs<Plugin.GoogleClient.Shared.GoogleUser>> userLoginDelegate = null;
            userLoginDelegate = async (object sender, GoogleClientResultEventArgs<Plugin.GoogleClient.Shared.GoogleUser> e) =>
            {
                // Removed at entry, so a later sign-in elsewhere does not re-enter this handler.
                _googleService.OnLogin -= userLoginDelegate;
                switch (e.Status)
                {
                    case GoogleActionStatus.Completed:
                        var linkedAccount = new AddLinkedAccountRequest { 
                            UserId = SessionGlobal.userId,
                            linkedAccount = new UserLinkedAccountDto
                            {
                                UserId = SessionGlobal.userId,
                                site = UserLinkedAccountTypeEnums.GOOGLE.GetProp(),
                                account_id = e.Data.Id,
                                LinkNameOrEmail = e.Data.Email
                            },
                            headers = new HeadersDto
                            {
                                access_token = SessionGlobal.access_token,
                                Device_Serial_Number = SessionGlobal.device_serial,
                                device_application_version = SessionGlobal.device_application_version,
                                PushNotificationToken = SessionGlobal.device_push_notification_token
                            },
                            user = new ProfileDto
                            {
                                email = e.Data.Email,
                                username = e.Data.GivenName,
                                FirstName = e.Data.GivenName,
                                LastName = e.Data.FamilyName
                            }
                        };
                        // As with Facebook, the row takes the request's record once it is saved.
                        if ((await SessionGlobal.db.Linked_Accounts.AddLinkedAccount(linkedAccount)).IsSuccess)
                            dto = dto2Dto(linkedAccount.linkedAccount);

                        break;
                    // Error and cancel only log, so the row stays unlinked.
                    case GoogleActionStatus.Error:
                        Console.WriteLine(String.Format("Error: {0}", e.Message));
                        break;
                    case GoogleActionStatus.Canceled:
                        Console.WriteLine("Canceled");
                        break;
                }
            };
            this._googleService.OnLogin += userLoginDelegate;
            await _parent.LinkGoogle();
        }
        public async void LinkApple()
        {

        }

        string linkValue;
        public string LinkValue { get => linkValue; set { linkValue = value; OnPropertyChanged(); } }
        public string NewPassword { get; set; }
        public bool IsEmail => _type == UserLinkedAccountTypeEnums.EMAIL;
        public bool IsMobile => _type == UserLinkedAccountTypeEnums.Phone;
        /// <summary>
        /// A value neither an e-mail nor a number (a password), so no pattern is checked.
        /// </summary>
        public bool IsPassword => !IsEmail && !IsMobile;
        public string AccountType => _type.ToString();

        List<ResponseModelLinkedAccount> linkedAccounts;
        public List<ResponseModelLinkedAccount> LinkedAccounts { get => linkedAccounts; set { linkedAccounts = value; OnPropertyChanged(); } }

        /// <summary>
        /// A copy of the saved account for this row, its kind taken from the site it names.
        /// </summary>
        UserLinkedAccountDto dto2Dto(UserLinkedAccountDto source)
        {
            var copy = new MapperConfiguration(c => c.CreateMap<UserLinkedAccountDto, UserLinkedAccountDto>()).CreateMapper().Map<UserLinkedAccountDto>(source);
            copy.AccountType = source.site?.ToAccountType() ?? source.AccountType;
            return copy;
        }
    }
}
