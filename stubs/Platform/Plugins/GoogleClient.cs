// Stand-in for Plugin.GoogleClient (Google sign-in) with the events and calls the app's code uses: the
// account comes from MOBILE_GOOGLE_ACCOUNT, "id;name;email;photoUrl", or "cancel", or "error".
using System;
using Plugin.GoogleClient.Shared;
using Stubs;

namespace Plugin.GoogleClient
{
    /// <summary>
    /// Imitates Plugin.GoogleClient without the platform sign-in screen: Login raises OnLogin from
    /// a fixed account setting, and the given and family names come from splitting the display name
    /// at its first space.
    /// </summary>
    public enum GoogleActionStatus
    {
        Completed,
        Canceled,
        Error
    }

    public class GoogleClientResultEventArgs<T> : EventArgs
    {
        public GoogleClientResultEventArgs(T data, GoogleActionStatus status, string message = "")
        {
            Data = data;
            Status = status;
            Message = message;
        }

        public T Data { get; }

        public GoogleActionStatus Status { get; }

        public string Message { get; }
    }

    /// <summary>
    /// Named by the app only as a type argument.
    /// </summary>
    public class GoogleResponse<T>
    {
    }

    public interface IGoogleClientManager
    {
        bool IsLoggedIn { get; }

        event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;

        event EventHandler OnLogout;

        void Login();

        void Logout();
    }

    public static class CrossGoogleClient
    {
        public static IGoogleClientManager Current { get; } = new StandInGoogleClient();
    }

    class StandInGoogleClient : IGoogleClientManager
    {
        public bool IsLoggedIn { get; private set; }

        public event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;

        public event EventHandler OnLogout;

        /// <summary>
        /// Signs in and raises OnLogin with the user, or with Canceled / Error and no user.
        /// </summary>
        public void Login()
        {
            StandInAccount account = StandInAccount.Read("MOBILE_GOOGLE_ACCOUNT");
            if (account.Outcome == "cancel")
            {
                OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(null, GoogleActionStatus.Canceled, "Canceled"));
                return;
            }
            if (account.Outcome == "error")
            {
                OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(null, GoogleActionStatus.Error, "Google sign-in failed."));
                return;
            }

            // For "A B C", GivenName is "A" and FamilyName "B C"; a name without a space leaves
            // FamilyName empty.
            int space = account.Name.IndexOf(' ');
            var user = new GoogleUser
            {
                Id = account.Id,
                DisplayName = account.Name,
                GivenName = space < 0 ? account.Name : account.Name.Substring(0, space),
                FamilyName = space < 0 ? string.Empty : account.Name.Substring(space + 1),
                Email = account.Email,
                PhotoUrl = account.PhotoUrl
            };
            IsLoggedIn = true;
            OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(user, GoogleActionStatus.Completed));
        }

        public void Logout()
        {
            IsLoggedIn = false;
            OnLogout?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Plugin.GoogleClient.Shared
{
    public class GoogleUser
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string GivenName { get; set; }

        public string FamilyName { get; set; }

        public string Email { get; set; }

        public string PhotoUrl { get; set; }
    }
}
