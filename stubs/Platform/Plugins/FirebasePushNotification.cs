// Stand-in for Plugin.FirebasePushNotification (push notifications through Firebase): the token comes
// from MOBILE_PUSH_TOKEN (empty = no token yet) until a run or a test raises a refresh through
// RaiseTokenRefresh.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stubs;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
    }

    public interface IFirebasePushNotification
    {
        string Token { get; }

        event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;

        event EventHandler<FirebasePushNotificationResponseEventArgs> NotificationOpened;

        Task UnsubscribeAsync(string topic);
    }

    public static class CrossFirebasePushNotification
    {
        static readonly StandInFirebasePushNotification current = new StandInFirebasePushNotification();

        public static IFirebasePushNotification Current => current;

        /// <summary>
        /// The topics this device is subscribed to; UnsubscribeAsync removes from it.
        /// </summary>
        public static List<string> Topics => current.Topics;

        /// <summary>
        /// Firebase gave the device a new token: it becomes Token, and OnTokenRefresh is raised.
        /// </summary>
        public static void RaiseTokenRefresh(string token)
        {
            current.RaiseTokenRefresh(token);
        }
    }

    class StandInFirebasePushNotification : IFirebasePushNotification
    {
        string refreshedToken;

        public List<string> Topics { get; } = new List<string>();

        public string Token
        {
            get
            {
                string token = refreshedToken ?? StandInSettings.Get("MOBILE_PUSH_TOKEN", string.Empty);
                return token.Length == 0 ? null : token;
            }
        }

        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;

        public event EventHandler<FirebasePushNotificationResponseEventArgs> NotificationOpened;

        public Task UnsubscribeAsync(string topic)
        {
            lock (Topics)
                Topics.Remove(topic);
            return Task.CompletedTask;
        }

        public void RaiseTokenRefresh(string token)
        {
            refreshedToken = token;
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));
        }
    }
}
