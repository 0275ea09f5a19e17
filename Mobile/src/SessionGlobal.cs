using Mobile.DataService;
using Project.Models.Models;
using Project.Models.Models.UserModels;

namespace Mobile
{
    /// <summary>
    /// The signed-in session: its user, token and device values, and its data store.
    /// </summary>
    public static class SessionGlobal
    {
        public static User _User { get; set; }

        public static int userId => Settings.CurrentUser?.UserId ?? 0;

        public static string access_token => Settings.AccessToken;

        public static string device_serial { get; set; }

        public static string device_application_version { get; set; }

        /// <summary>
        /// The push token, which the app keeps as its device id.
        /// </summary>
        public static string device_push_notification_token => App.DeviceId;

        public static SessionDb db { get; } = new SessionDb();
    }
}
