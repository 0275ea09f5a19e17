/*
 * Holds the state of the verification popup for one linked account: the label and prompt text from
 * its type, the code entered through `Value`, the button enable flag and an error message.
 * `Verify` disables the buttons, builds and sends an add-linked-account request, closes the popup
 * with the response on success or shows the response message on failure, and then re-enables the
 * buttons.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Project.Models.API.User;
using Project.Models.Enums;
using Project.Models.Mappings;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.LinkedAccounts
{
    public partial class VerificationCodeViewModel : BaseViewModel
    {
        string code;
        string verifCode { set { code = value; } }
        public string Value { set { verifCode = value; } }
        LinkedAccountModel account;
        public LinkedAccountModel linkedAccount { set { account = value; } }

        /// <summary>
        /// Only EMAIL gives "Email"; for any other type the prompt names no type and `Label` starts
        /// with a space.
        /// </summary>
        string TypeString => account.Description == UserLinkedAccountTypeEnums.EMAIL.ToString() ? Extrapolate("Email") : System.String.Empty;
        public string DisplayText => Extrapolate("Please enter the verification code sent to your " + TypeString + " address to verify ownership of this account.", limit: 120);
        public string Label => Extrapolate($"{TypeString} Verfification");

        bool buttonsEnabled;
        bool areButtonsEnabled { set { buttonsEnabled = value; } }
        /// <summary>
        /// Each setter forwards down the chain to `buttonsEnabled`; only this outer setter raises
        /// the change notification.
        /// </summary>
        public bool AreButtonsEnabled { set { areButtonsEnabled = value; OnPropertyChanged(nameof(AreButtonsEnabled)); } }
        string message;
        public string errorMessage {set{
                message = value;
                OnPropertyChanged(nameof(ErrorMessage));
            } }
        /// <summary>
        /// Forwards to `errorMessage`, which stores the text and raises the notification.
        /// </summary>
        public string ErrorMessage { get => message; set { errorMessage = value; } }
        Command verifyCommand;
        public Command VerifyCommand { get => verifyCommand; set { verifyCommand = value; } }

        public bool CodeSent { get; set; }
        Mobile.Enums.Enums.NetworkAction networkAction;
        public Mobile.Enums.Enums.NetworkAction NetworkAction { get => networkAction; set { networkAction = value; OnPropertyChanged(); } }
        string sendButtonText;
        public string SendButtonText { get => sendButtonText; set { sendButtonText = value; OnPropertyChanged(); } }

        /// <summary>
        /// The row's account with the entered code (in SomeText), for the server to verify.
        /// </summary>
        Task<AddLinkedAccountRequest> GetVerificationRequest()
        {
            var record = account.dto;
            return Task.FromResult(new AddLinkedAccountRequest
            {
                UserId = SessionGlobal.userId,
                linkedAccount = new UserLinkedAccountDto { UserId = SessionGlobal.userId, site = record.site, account_id = record.account_id, LinkNameOrEmail = record.LinkNameOrEmail, AccountType = record.AccountType, LinkValue = record.LinkValue, SomeText = code },
                headers = new HeadersDto
                {
                    access_token = SessionGlobal.access_token,
                    Device_Serial_Number = SessionGlobal.device_serial,
                    device_application_version = SessionGlobal.device_application_version,
                    PushNotificationToken = SessionGlobal.device_push_notification_token
                }
            });
        }

        public VerificationCodeViewModel() {
            VerifyCommand = new Command(Verify);
        }
        public VerificationCodeViewModel(LinkedAccountModel linkedAccount) : this()
        {
            this.linkedAccount = linkedAccount;
        }

        public async void Verify(object o)
        {
            AreButtonsEnabled = false;

            var req = await GetVerificationRequest();
            var linkResp = await SessionGlobal.db.Linked_Accounts.AddLinkedAccount(request: req);
           
            if (linkResp.IsSuccess)
            {
                // `o` must be the Verification popup; `linkResp` becomes the result that
                // `PushModalAsync` returns to the page that opened it.
                await (o as Mobile.PopupViews.Verification).ClosePage(linkResp);
                Device.RuntimePlatform.ShowSnackBar("Account verified!");
            }
            else
            {
                errorMessage = linkResp.Message;
            }
            AreButtonsEnabled = true;
        }
    }
}
