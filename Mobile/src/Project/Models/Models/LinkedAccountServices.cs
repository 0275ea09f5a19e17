using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.API.User;
using Project.Models.Enums;
using Project.Models.Models.UserModels;
using RestSharp;
using Xamarin.Forms;

namespace Project.Models.Models
{
    /// <summary>
    /// Adds a linked account to the signed-in user.
    /// </summary>
    public class AddLinkedAccountService
    {
        public Task<ProcessResult> AddLinkedAccount(RequestDetails<object> request)
        {
            return ProcessResult.PostAsync("api/LinkedAccounts/AddAccount", request);
        }
    }

    /// <summary>
    /// Validates the signed-in user before a linked account is added.
    /// </summary>
    public class UserValidateService
    {
        public async Task<UserValidateResult> GetUserValidate(UserValidateModel model)
        {
            var response = await Mobile.ApplicationSettings.Client().ExecuteAsync(new RestRequest($"api/LinkedAccounts/{model._HLoginUserCode}/ValidateUser"));
            var value = response.As<ReturnValue<ValidatedUser>>();
            return new UserValidateResult { IsSuccess = value?.StatusCode == (int)ApiStatusCodes.Ok, Message = value?.ResultDescription ?? response.ErrorMessage, Result = value?.Value };
        }
    }

    /// <summary>
    /// The session's data (SessionGlobal.db).
    /// </summary>
    public class SessionDb
    {
        public LinkedAccountsTable Linked_Accounts { get; } = new LinkedAccountsTable();
    }

    /// <summary>
    /// The linked accounts of the session's data.
    /// </summary>
    public class LinkedAccountsTable
    {
        /// <summary>
        /// Saves the link on the server (checking request.linkedAccount.SomeText as its verification
        /// code when given); the result is the server's AddLinkedAccountResponse.
        /// </summary>
        public async Task<ProcessResult> AddLinkedAccount(AddLinkedAccountRequest request)
        {
            var restRequest = new RestRequest("api/LinkedAccounts/AddLinkedAccount", Method.POST, DataFormat.Json);
            restRequest.AddJsonBody(request);
            var response = await Mobile.ApplicationSettings.Client().ExecuteAsync(restRequest);
            var value = response.As<ReturnValue<AddLinkedAccountResponse>>();
            var result = value?.Value ?? new AddLinkedAccountResponse();
            result.IsSuccess = value?.StatusCode == (int)ApiStatusCodes.Ok;
            result.Message = value?.ResultDescription ?? response.ErrorMessage;
            return result;
        }
    }

    /// <summary>
    /// The user's linked accounts held by the linked-accounts list.
    /// </summary>
    public class LinkedAccountsStore
    {
        public EmailAccountList EmailAccounts { get; } = new EmailAccountList();
    }

    /// <summary>
    /// The user's linked e-mail accounts.
    /// </summary>
    public class EmailAccountList : Collection<UserLinkedAccountDto>
    {
        public new Task Remove(UserLinkedAccountDto account)
        {
            base.Remove(account);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Navigation whose modal pages hand back the value they closed with.
    /// </summary>
    public class ResultNavigation
    {
        public async Task<object> PushModalAsync(Page page)
        {
            var closed = new TaskCompletionSource<object>();
            void Popped(object sender, ModalPoppedEventArgs e)
            {
                if (e.Modal != page)
                    return;
                Application.Current.ModalPopped -= Popped;
                closed.TrySetResult((page as Mobile.PopupViews.Verification)?.Result);
            }
            Application.Current.ModalPopped += Popped;
            await Application.Current.MainPage.Navigation.PushModalAsync(page);
            return await closed.Task;
        }
    }
}
