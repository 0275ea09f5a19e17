/*
 * Holds the IEvents passed in by FirebasePushNotificationInit, whose RegisterOnOpenHandler
 * subscribes a new instance's OnOpenHandler to the plugin's NotificationOpened event.
 */
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Mobile.ViewModels;

namespace Mobile.Events.PushNotification.EventHandlers
{
    public class OpenHandler
    {
        IEvents app;
        public OpenHandler(IEvents app)
        {
            this.app = app;
        }

        public async void OnOpenHandler(object sender, FirebasePushNotificationResponseEventArgs arg)
        {
        }


    }
}
