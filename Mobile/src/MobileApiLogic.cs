/*
 * Registers a user by posting the sign-up fields as JSON and reducing the reply, or any thrown
 * exception, to an error flag and message.
 */
using System;
using System.Threading.Tasks;
using Project.Models.API;
using Project.Models.Enums;
using Project.Models.Models;
using RestSharp;

namespace Mobile
{
    public static class MobileApiLogic
    {
        /// <summary>
        /// Registers a new user on the backend.
        /// </summary>
        public static async Task<RegisterResult> registerUser(string username, string password, string phone, string smsCode, string fullName, int age, UserLinkedAccountTypeEnums? registeredBy)
        {
            try
            {
                var request = new RestRequest("api/Account/Register", Method.POST, DataFormat.Json);
                // registeredBy goes as the enum's name, or null when absent.
                request.AddJsonBody(new { username, password, phone, smsCode, fullName, age, registeredBy = registeredBy?.ToString() });
                var response = await ApplicationSettings.Client().ExecuteAsync(request);
                var value = string.IsNullOrEmpty(response.Content) ? null : response.As<ReturnValue>();
                // No parsed body or a status of zero or less is an error; without a server
                // message, the transport's error text is used.
                return new RegisterResult { IsError = value == null || value.Status <= 0, Message = value?.Message ?? response.ErrorMessage };
            }
            catch (Exception e)
            {
                return new RegisterResult { IsError = true, Message = e.Message };
            }
        }
    }
}
