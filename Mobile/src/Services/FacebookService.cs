using Plugin.FacebookClient;

namespace Mobile.Services
{
    /// <summary>
    /// The user's Facebook session.
    /// </summary>
    public class FacebookService
    {
        /// <summary>
        /// Signs out of Facebook.
        /// </summary>
        public void Logout()
        {
            CrossFacebookClient.Current.Logout();
        }
    }
}
