/*
 * Sends the device's current push token to the backend through FirebaseApiClient: as Token on
 * login and as OldToken before logout. Nothing is sent while the plugin has no token.
 */
using Plugin.FirebasePushNotification;
using Project.ApiClient.Endpoints;
using Project.Models;
using Project.Models.PostModels;
using System;
using System.Threading.Tasks;

namespace Mobile.Events.PushNotification.EventHandlers
{
    public class LoginLogoutHandler
    {
        IFirebasePushNotification pushNotifCurrent;
        public LoginLogoutHandler(IFirebasePushNotification current)
        {
            this.pushNotifCurrent = current;
        }

        public void OnLoginHandler(object sender, EventArgs s)
        {
            try
            {
                var token = pushNotifCurrent.Token;
                if (token != null)
                {
                    SendToken(token);
                }
            }
            catch (Exception e)
            {

            }
        }


        public void BeforeLogoutHandler(object sender, EventArgs s)
        {
            try
            {
                var token = pushNotifCurrent.Token;
                if (token != null)
                {
                    // StartNew with an async lambda only starts the upload on a pool thread and
                    // returns. The try block covers reading the token and scheduling the upload,
                    // not the request itself.
                    _ = Task.Factory.StartNew(async () => await new FirebaseApiClient().SendToken(new FirebasePostModal { OldToken = token }));

                }
            }
            catch (Exception e)
            {

            }

        }




        public static void SendToken(string token)
        {
            // Uses the same fire-and-forget pattern as the logout handler, with the token in the
            // Token field; being static, it can be called without a handler instance.
            _ = Task.Factory.StartNew(async () => await new FirebaseApiClient().SendToken(new FirebasePostModal { Token = token }));

        }
    }
}
