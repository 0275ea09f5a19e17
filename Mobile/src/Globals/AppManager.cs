using Project.Models.Utility.AppSettings;

namespace Mobile.Globals
{
    public static class AppManager
    {
        /// <summary>
        /// The mode the app runs in.
        /// </summary>
        public static AppData.AppModeData GetAppType()
        {
            return new AppData.AppModeData();
        }
    }
}
