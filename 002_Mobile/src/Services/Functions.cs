using System;

namespace Mobile.Services
{
    /// <summary>
    /// Navigation requested by the app's web pages.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Opens the target screen for the given record.
        /// </summary>
        public static void OnNavigate(int target, int id, int flag)
        {
            throw new NotImplementedException("Account details, profile picture, and the account and upload pages");
        }
    }
}
