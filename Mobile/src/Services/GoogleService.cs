using Plugin.GoogleClient;

namespace Mobile.Services
{
    /// <summary>
    /// The user's Google session.
    /// </summary>
    public class GoogleService
    {
        /// <summary>
        /// Signs out of Google.
        /// </summary>
        public void Logout()
        {
            CrossGoogleClient.Current.Logout();
        }
    }
}
