/*
 * When the plugin reports a new push token, posts it to the backend as Token.
 */
using Plugin.FirebasePushNotification;
using Project.ApiClient.Endpoints;
using Project.Models;
using Project.Models.PostModels;
using System;

namespace Mobile.Events.PushNotification.EventHandlers
{
    public class RefreshHandler
    {
        public async static void OnTokenRefreshHandler(object s, FirebasePushNotificationTokenEventArgs p)
        {

            try
            {
                // The request is awaited, so a failed request is caught below; because the handler
                // is async void, the plugin has nothing to wait on.
                await new FirebaseApiClient().SendToken(new FirebasePostModal { Token = p.Token });

            }
            catch (Exception e)
            {

            }


        }
    }
}
