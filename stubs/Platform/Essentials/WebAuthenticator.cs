// Stand-in for Xamarin.Essentials.WebAuthenticator as the app uses it (Sign in with Apple in the
// phone's browser): the account comes from MOBILE_APPLE_ACCOUNT, "id;name;email;photoUrl", or
// "cancel", or "error".
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Essentials
{
    public class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(Dictionary<string, string> properties)
        {
            Properties = properties;
        }

        /// <summary>
        /// The values the callback URL carried.
        /// </summary>
        public Dictionary<string, string> Properties { get; }
    }

    public static class WebAuthenticator
    {
        /// <summary>
        /// Opens url and answers as the callback would: user_id, given_name and, when the account
        /// has one, email.
        /// </summary>
        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            PlatformStandIn.Show("open", url.ToString());
            StandInAccount account = StandInAccount.Read("MOBILE_APPLE_ACCOUNT");
            if (account.Outcome == "cancel")
                throw new TaskCanceledException("Canceled by the user.");
            if (account.Outcome == "error")
                throw new Exception("Apple sign-in failed.");

            var properties = new Dictionary<string, string>
            {
                ["user_id"] = account.Id,
                ["given_name"] = account.Name
            };
            if (account.Email.Length > 0)
                properties["email"] = account.Email;
            return new WebAuthenticatorResult(properties);
        }
    }
}
