using Project.Models.Models;

namespace Mobile.DataService
{
    /// <summary>
    /// The signed-in user's token and record.
    /// </summary>
    public static class Settings
    {
        public static string AccessToken { get; set; }

        public static LocalUserDataModel CurrentUser { get; set; }
    }
}
