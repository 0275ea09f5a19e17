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
        public string ErrorMessage { set { errorMessage = value; } }
        Command verifyCommand;
        public Command VerifyCommand { set { verifyCommand = value; } }

        public bool CodeSent { get; set; }
        Mobile.Enums.Enums.NetworkAction networkAction;
        public Mobile.Enums.Enums.NetworkAction NetworkAction { set { networkAction = value; OnPropertyChanged(); } }
        string sendButtonText;
        public string SendButtonText { set { sendButtonText = value; OnPropertyChanged(); } }

        Task<AddLinkedAccountRequest> GetVerificationRequest()
        {
            throw new NotImplementedException("Linked accounts");
        }

        public VerificationCodeViewModel() {
        }
        public VerificationCodeViewModel(LinkedAccountModel linkedAccount)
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
