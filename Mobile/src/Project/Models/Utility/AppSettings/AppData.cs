namespace Project.Models.Utility.AppSettings
{
    public class AppData
    {
        /// <summary>
        /// The mode the app runs in.
        /// </summary>
        public class AppModeData
        {
        }
    }
}
