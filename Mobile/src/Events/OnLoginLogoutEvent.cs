/*
 * Publishes login, before-logout and after-logout events. The static helpers never touch the
 * instance they sit on: they subscribe, unsubscribe and broadcast through App.CurrentApp, so
 * handlers end up on the application's event members. Broadcasting starts App.CurrentApp's async
 * trigger and does not wait for it. Raising an event invokes each handler in turn, with the
 * raising object as sender.
 */
using Mobile.Events.PushNotification.EventHandlers;
using System;

namespace Mobile.Events
{
    public class OnLoginLogoutEvent
    {
        //Login event is undefined event that will be triggered when the login has been completed

        EventHandler _onLoginEventHandler;
        /// <summary>
        /// Explicit add and remove keep the delegate in a private field, so the class can invoke it
        /// directly.
        /// </summary>
        public event EventHandler OnLoginEventHandler
        {
            add { _onLoginEventHandler += value; }
            remove { _onLoginEventHandler -= value; }
        }
        //Logout events are undefined events that will be triggered around the logout

        EventHandler _beforeLogoutEventHandler;
        public event EventHandler BeforeLogoutEventHandler
        {
            add { _beforeLogoutEventHandler += value; }
            remove { _beforeLogoutEventHandler -= value; }
        }

        EventHandler _afterLogoutEventHandler;
        public event EventHandler AfterLogoutEventHandler
        {
            add { _afterLogoutEventHandler += value; }
            remove { _afterLogoutEventHandler -= value; }
        }

        //register for login
        public static void RegisterLoginCompleteEvent(EventHandler e)
        {
            // Subscribes to App.CurrentApp, not to any OnLoginLogoutEvent instance; adding the
            // same handler twice makes it run twice.
            App.CurrentApp.OnLoginEventHandler += e;

        }

        //register for logout
        public static void RegisterBeforeLogoutEvent(EventHandler e)
        {
            App.CurrentApp.BeforeLogoutEventHandler += e;

        }

        //register for logout
        public static void RegisterAfterLogoutEvent(EventHandler e)
        {
            App.CurrentApp.AfterLogoutEventHandler += e;

        }

        //un-register for login
        public static void UnRegisterLoginCompleteEvent(EventHandler e)
        {
            // Removing a handler that was never added leaves the list as it was.
            App.CurrentApp.OnLoginEventHandler -= e;

        }

        //un-register for logout
        public static void UnRegisterBeforeLogoutEvent(EventHandler e)
        {
            App.CurrentApp.BeforeLogoutEventHandler -= e;

        }

        //un-register for logout
        public static void UnRegisterAfterLogoutEvent(EventHandler e)
        {
            App.CurrentApp.AfterLogoutEventHandler -= e;

        }

        /*Broadcast notifications*/

        public static void LoginComplete()
        {
            // The returned task is discarded, so this returns at once, and any failure inside the
            // task is not seen here.
            _ = App.CurrentApp.OnLoginComplete();
        }

        public static void BeforeLogout()
        {
            _ = App.CurrentApp.OnBeforeLogout();
        }

        public static void AfterLogout()
        {
            _ = App.CurrentApp.OnAfterLogout();
        }

        //Trigger the event
        void OnBeforeLogout()
        {
            // A handler that throws stops the handlers after it in the list; the exception is
            // caught here and does not reach the caller.
            try
            {
                if (_beforeLogoutEventHandler != null)
                    _beforeLogoutEventHandler(this, new EventArgs());
            }
            catch (Exception e)
            {

            }

        }

        //Trigger the event
        void OnAfterLogout()
        {
            try
            {
                if (_afterLogoutEventHandler != null)
                    _afterLogoutEventHandler(this, new EventArgs());
            }
            catch (Exception e)
            {

            }
        }


    }
}
