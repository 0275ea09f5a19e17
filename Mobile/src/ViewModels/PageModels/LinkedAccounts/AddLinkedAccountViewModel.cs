/*
 * Backs a form that adds an email or mobile link to the signed-in user's account. SaveCommand runs
 * AddLinkAsync. That method first fetches the user's validation record. It then checks the entered
 * value against a format pattern and against the primary and secondary email or mobile already on
 * that record. Only after those checks does it send an add-account request marked inactive and
 * pending. On success it shows a status popup, pops the current page, refreshes a new
 * ManageLinkedAccountsPage's view model and pushes that page. Every failure path re-enables the
 * buttons before showing a dialog.
 */
using Mobile.Bases;
using Mobile.Pages.QRs;
using Mobile.Views.ViewPages.AccountPages;
using Project.Models.Enums;
using Project.Models.Misc;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using Project.Models.Resources;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobile.ViewModels.PageModels.LinkedAccounts
{
    public class AddLinkedAccountViewModel : BaseViewModel
    {
        public AddLinkedAccountViewModel()
        {
            // The command does not await AddLinkAsync. It returns once the method reaches its
            // first await.
            saveCommand = new Command(AddLinkAsync);
        }

        private LinkedAccountModel linkedAccountModel;

        public LinkedAccountModel LinkedAccountModel
        {
            get => linkedAccountModel;
            set
            {
                // Any assignment, null included, sets CanProceed to true before the model is
                // stored.
                CanProceed = true;
                linkedAccountModel = value;
                OnPropertyChanged(nameof(LinkedAccountModel));
            }
        }
        private bool areButtonsEnabled;

        public bool AreButtonsEnabled
        {
            get => areButtonsEnabled;
            set
            {
                areButtonsEnabled = value;
                OnPropertyChanged();
            }
        }

        private string value;

        public string Value
        {
            set
            {
                // The new value is compared before trimming. Setting " a" when "a" is stored
                // passes the check, stores "a" again and raises the change. A differing value must
                // not be null, because it is trimmed.
                if (this.value != value)
                {
                    this.value = value.Trim();
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        /// <summary>
        /// These two labels fill the duplicate-value message. AddLinkAsync picks LabelText2 for
        /// mobile links and LabelText otherwise.
        /// </summary>
        public string LabelText { get; } = "Email Address";
        public string LabelText2 { get; } = "Mobile Number";
        public Keyboard KeyboardType { get; } = Keyboard.Email;
        public string errorMessage;

        public string ErrorMessage
        {
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }
        }

        private Command saveCommand;

        public Command SaveCommand => saveCommand;

        private async void AddLinkAsync(object o)
        {
            // Looks up the validation record by the signed-in user's code. Its Email,
            // EmailSecondary, Mobile and MobileSecondary fields drive the duplicate checks below.
            var getUserValidateModel = await validateUser.GetUserValidate(new UserValidateModel { _HLoginUserCode = LoggedInUserFeature.LoggedUserProfile.UPN.UserCode });

            if (getUserValidateModel.IsSuccess)
            {
                var _validateUser = getUserValidateModel.Result;
                var label = linkedAccountModel.IsMobile ? LabelText2 : LabelText;

                // Rejects an empty or blank value, or one that fails its pattern: EMAIL when
                // IsEmail, NUMERIC otherwise. Password links skip the pattern test but not the
                // empty test. LinkValue must not be null, since it is trimmed.
                if (String.IsNullOrEmpty(linkedAccountModel.LinkValue.Trim()) || (!Regex.IsMatch(linkedAccountModel.LinkValue.Trim(), linkedAccountModel.IsEmail ? RegexActions.EMAIL : RegexActions.NUMERIC) && !linkedAccountModel.IsPassword))
                {
                    AreButtonsEnabled = true;
                    await DialogService.ShowErrorAlertAsync($"{linkedAccountModel.AccountType} connot be empty or incorrect", "Incorrect Format");
                }
                else if (linkedAccountModel.IsEmail && (_validateUser.Email.Equals(linkedAccountModel.LinkValue.Trim()) || _validateUser.EmailSecondary.Equals(linkedAccountModel.LinkValue.Trim())))
                {
                    // Reached when the trimmed value exactly equals, case included, the user's
                    // primary or secondary email.
                    AreButtonsEnabled = true;
                    await DialogService.ShowErrorAlertAsync($"This {label}'s already entered by user");
                }
                else if (linkedAccountModel.IsMobile && (_validateUser.Mobile.Equals(linkedAccountModel.LinkValue.Trim()) || _validateUser.MobileSecondary.Equals(linkedAccountModel.LinkValue.Trim())))
                {
                    // Reached when the trimmed value exactly equals the user's primary or
                    // secondary mobile.
                    AreButtonsEnabled = true;
                    await DialogService.ShowErrorAlertAsync($"This {label}'s already entered by user");
                }
                else
                {
                    // The request carries LinkValue untrimmed, although the checks above used the
                    // trimmed form. The new link is created as InActive with Pending approval.
                    var returnValue = await addLinkedAccount.AddLinkedAccount(new RequestDetails<object>
                    {
                        UPN = LoggedInUserFeature.LoggedUserProfile.UPN.GeneratUPN(UPNEnumStrings.Accounts),
                        _HUserCode = LoggedInUserFeature.LoggedUserProfile.UPN.UserCode,
                        Action = AccountConstants.ADD_NEW_ACCOUNT,
                        Value = new UserLinkedAccountDto()
                        {
                            AccountType = linkedAccountModel.AccountType.ToAccountType(),
                            LinkValue = linkedAccountModel.LinkValue,
                            Status = UserLinkedAccountStatusEnums.InActive.ToString(),
                            ApprovalStatus = UserLinkedAccountApprovalStatusEnums.Pending.ToString(),
                            NewPassword = linkedAccountModel.NewPassword,
                            SomeText = LoggedInUserFeature.LoggedUserAccount.Password,
                            IsVerified = null
                        }
                    });

                    if (returnValue.IsSuccess)
                    {
                        var mainPage = new MaintenancePage { Title = returnValue.Message, BindingContext = returnValue };
                        var linkedAccountsPage = new ManageLinkedAccountsPage();
                        // The binding context is read before any navigation. RefreshAccounts can
                        // then fill the same view model the pushed page will show. The cast
                        // assumes it is a LinkedAccountsViewModel.
                        var childBindingContext = linkedAccountsPage.BindingContext;

                        // With two or more pages stacked and a popup open, the open popup closes
                        // and the page pops 5 seconds later. Otherwise the status popup is shown
                        // for 1 second before the pop.
                        if (App.Current.MainPage.Navigation.NavigationStack.Count >= 2 && PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            await PopupNavigation.Instance.PopAsync();
                            await Task.Delay(5000);
                            await Application.Current.MainPage.Navigation.PopAsync();
                        }
                        else
                        {
                            await PopupNavigation.Instance.PushAsync(mainPage);
                            await Task.Delay(1000);
                            await Application.Current.MainPage.Navigation.PopAsync();
                        }

                        await (childBindingContext as LinkedAccountsViewModel).RefreshAccounts();
                        // The page left on top after the pop. When it is a QRScannerPage, the
                        // scanner session is cancelled for this user before the accounts page is
                        // pushed.
                        var currentPage = Application.Current.MainPage.Navigation.NavigationStack.Last();

                        if (currentPage is QRScannerPage)
                            await QRScannerPageViewModel.Cancel(null, new RequestDetails { _HUserCode = LoggedInUserFeature.LoggedUserProfile.UPN.UserCode });

                        await Application.Current.MainPage.Navigation.PushAsync(linkedAccountsPage);
                    }
                    else
                    {
                        // A case-insensitive substring match on the server's message clears both
                        // the bound Value and the model's LinkValue, so the user types a new one.
                        if (returnValue.Message.ContainsInsensitive("You've already have"))
                        {
                            Value = string.Empty;
                            LinkedAccountModel.LinkValue = string.Empty;
                        }

                        AreButtonsEnabled = true;
                        await DialogService.ShowInformationAsync(returnValue.Message, returnValue.Title);
                    }
                }
            }
            else
            {
                AreButtonsEnabled = true;
                await DialogService.ShowErrorAlertAsync(getUserValidateModel.Message);
            }
        }
    }
}
