// Stand-in for Plugin.FacebookClient (Facebook sign-in) with the events and calls the app's code uses:
// the account comes from MOBILE_FACEBOOK_ACCOUNT, "id;name;email;photoUrl", or "cancel", or "error".
// The profile data is the JSON {"id","name","email","photos":{"data":[{"picture"}]}} of that account.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Stubs;

namespace Plugin.FacebookClient
{
    /// <summary>
    /// Imitates Plugin.FacebookClient without any network. Sign-in reads a fixed account setting.
    /// Once signed in, the user-data calls ignore the requested fields and permissions and answer
    /// with id, name and email, plus photos when a photo URL is set.
    /// </summary>
    public enum FacebookActionStatus
    {
        Completed,
        Canceled,
        Error
    }

    public class FBEventArgs<T> : EventArgs
    {
        public FBEventArgs(T data, FacebookActionStatus status, string message = "")
        {
            Data = data;
            Status = status;
            Message = message;
        }

        public T Data { get; }

        public FacebookActionStatus Status { get; }

        public string Message { get; }
    }

    public class FacebookResponse<T>
    {
        public FacebookResponse(T data, FacebookActionStatus status, string message = "")
        {
            Data = data;
            Status = status;
            Message = message;
            Error = status == FacebookActionStatus.Error ? message : null;
        }

        public T Data { get; }

        public FacebookActionStatus Status { get; }

        public string Message { get; }

        /// <summary>
        /// The failure, or null when the call did not fail.
        /// </summary>
        public string Error { get; }
    }

    public interface IFacebookClient
    {
        bool IsLoggedIn { get; }

        event EventHandler LoginSucceeded;

        event EventHandler LoginCanceled;

        event EventHandler<FBEventArgs<string>> LoginError;

        event EventHandler<FBEventArgs<string>> OnUserData;

        event EventHandler<FBEventArgs<string>> UserDataResponse;

        event EventHandler<FBEventArgs<bool>> OnLogout;

        Task<FacebookResponse<bool>> LoginAsync(params string[] permissions);

        Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions);

        Task<FacebookResponse<string>> RequestUserDataWithPhotosAsync(string[] fields, string[] permissions);

        void Logout();
    }

    public static class CrossFacebookClient
    {
        public static IFacebookClient Current { get; } = new StandInFacebookClient();
    }

    class StandInFacebookClient : IFacebookClient
    {
        StandInAccount account;

        public bool IsLoggedIn => account != null;

        public event EventHandler LoginSucceeded;

        public event EventHandler LoginCanceled;

        public event EventHandler<FBEventArgs<string>> LoginError;

        public event EventHandler<FBEventArgs<string>> OnUserData;

        public event EventHandler<FBEventArgs<string>> UserDataResponse;

        public event EventHandler<FBEventArgs<bool>> OnLogout;

        /// <summary>
        /// Permissions are ignored. A successful sign-in stores the account, and IsLoggedIn and
        /// both data calls read that account until Logout clears it.
        /// </summary>
        public Task<FacebookResponse<bool>> LoginAsync(params string[] permissions)
        {
            StandInAccount read = StandInAccount.Read("MOBILE_FACEBOOK_ACCOUNT");
            if (read.Outcome == "cancel")
            {
                LoginCanceled?.Invoke(this, EventArgs.Empty);
                return Task.FromResult(new FacebookResponse<bool>(false, FacebookActionStatus.Canceled, "Canceled"));
            }
            if (read.Outcome == "error")
            {
                const string message = "Facebook sign-in failed.";
                LoginError?.Invoke(this, new FBEventArgs<string>(null, FacebookActionStatus.Error, message));
                return Task.FromResult(new FacebookResponse<bool>(false, FacebookActionStatus.Error, message));
            }

            account = read;
            LoginSucceeded?.Invoke(this, EventArgs.Empty);
            return Task.FromResult(new FacebookResponse<bool>(true, FacebookActionStatus.Completed));
        }

        /// <summary>
        /// Answers with the profile JSON and raises OnUserData with it.
        /// </summary>
        public Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions)
        {
            FBEventArgs<string> args = UserData();
            OnUserData?.Invoke(this, args);
            return Task.FromResult(new FacebookResponse<string>(args.Data, args.Status, args.Message));
        }

        /// <summary>
        /// Answers with the profile JSON and raises UserDataResponse with it.
        /// </summary>
        public Task<FacebookResponse<string>> RequestUserDataWithPhotosAsync(string[] fields, string[] permissions)
        {
            FBEventArgs<string> args = UserData();
            UserDataResponse?.Invoke(this, args);
            return Task.FromResult(new FacebookResponse<string>(args.Data, args.Status, args.Message));
        }

        public void Logout()
        {
            account = null;
            OnLogout?.Invoke(this, new FBEventArgs<bool>(true, FacebookActionStatus.Completed));
        }

        /// <summary>
        /// The JSON is built from the stored account, so a data call made before a successful
        /// LoginAsync answers with Error and null data instead of asking Facebook.
        /// </summary>
        FBEventArgs<string> UserData()
        {
            StandInAccount current = account;
            if (current == null)
                return new FBEventArgs<string>(null, FacebookActionStatus.Error, "Not signed in to Facebook.");

            var profile = new Dictionary<string, object>
            {
                ["id"] = current.Id,
                ["name"] = current.Name,
                ["email"] = current.Email
            };
            if (current.PhotoUrl.Length > 0)
            {
                profile["photos"] = new Dictionary<string, object>
                {
                    ["data"] = new[] { new Dictionary<string, string> { ["picture"] = current.PhotoUrl } }
                };
            }
            return new FBEventArgs<string>(JsonSerializer.Serialize(profile), FacebookActionStatus.Completed);
        }
    }
}

namespace Plugin.FacebookClient.Shared
{
    public static class FBPermissions
    {
        public const string Email = "email";
    }
}
