using System;
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Enums;
using RestSharp;

namespace Project.Models.Models
{
    /// <summary>
    /// Outcome of a backend process (password change, forgot password, linked accounts, membership).
    /// </summary>
    public class ProcessResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// The message, as shown where a result is put into text.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }

        /// <summary>
        /// Posts the body to the backend; its answer {StatusCode, ResultDescription, Value} is the
        /// result (200 success, ResultDescription the title, Value the message).
        /// </summary>
        internal static async Task<ProcessResult> PostAsync(string resource, object body)
        {
            try
            {
                var request = new RestRequest(resource, Method.POST, DataFormat.Json);
                request.AddJsonBody(body);
                var response = await Mobile.ApplicationSettings.Client().ExecuteAsync(request);
                var value = string.IsNullOrEmpty(response.Content) ? null : response.As<ReturnValue<string>>();
                return value == null
                    ? new ProcessResult { Title = "Error", Message = response.ErrorMessage ?? response.StatusDescription }
                    : new ProcessResult { IsSuccess = value.StatusCode == (int)ApiStatusCodes.Ok, Title = value.ResultDescription, Message = value.Value };
            }
            catch (Exception e)
            {
                return new ProcessResult { Title = "Error", Message = e.Message };
            }
        }
    }

    /// <summary>
    /// Outcome of a registration request.
    /// </summary>
    public class RegisterResult
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Outcome of validating the signed-in user before a linked account is added.
    /// </summary>
    public class UserValidateResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public ValidatedUser Result { get; set; }
    }

    /// <summary>
    /// The validated user's primary and secondary e-mail and mobile.
    /// </summary>
    public class ValidatedUser
    {
        public string Email { get; set; }
        public string EmailSecondary { get; set; }
        public string Mobile { get; set; }
        public string MobileSecondary { get; set; }
    }
}
