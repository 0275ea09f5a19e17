/*
 * Wires the Firebase push plugin to the app. Opened notifications go to an OpenHandler, token
 * refreshes go to RefreshHandler, and login and before-logout events go to a LoginLogoutHandler
 * that sends the device token to the backend. Each Register method adds a new subscription, so
 * calling one twice makes its handler run twice.
 */
using Mobile.Events.PushNotification.EventHandlers;
using Plugin.FirebasePushNotification;

namespace Mobile.Events.PushNotification
{
    public class FirebasePushNotificationInit
    {
        IFirebasePushNotification pushNotifCurrent;
        readonly IEvents app;
        public FirebasePushNotificationInit(IEvents app, IFirebasePushNotification current)
        {
            this.pushNotifCurrent = current;
            this.app = app;
        }


        public void RegisterOnOpenHandler()
        {
            pushNotifCurrent.NotificationOpened += new OpenHandler(app).OnOpenHandler;
        }

        public void RegisterLoginLogoutHandler(OnLoginLogoutEvent e)
        {
            var hand = new LoginLogoutHandler(pushNotifCurrent);
            OnLoginLogoutEvent.RegisterLoginCompleteEvent(hand.OnLoginHandler);
            OnLoginLogoutEvent.RegisterBeforeLogoutEvent(hand.BeforeLogoutHandler);

        }

        public void RegisterOnRefreshHandler()
        {
            pushNotifCurrent.OnTokenRefresh += RefreshHandler.OnTokenRefreshHandler;
        }
    }
}
