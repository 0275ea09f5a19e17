using Project.Models.Models;
using Project.Models.Models.UserModels;

namespace Mobile.DataService
{
    /// <summary>
    /// The signed-in user's token and record.
    /// </summary>
    public static class Settings
    {
        public static string AccessToken { get; set; }

        static LocalUserDataModel currentUser;

        /// <summary>
        /// Setting it starts (or, with null, ends) the session the screens read: SessionGlobal._User
        /// and LoggedInUserFeature, whose user code is the user id.
        /// </summary>
        public static LocalUserDataModel CurrentUser
        {
            get => currentUser;
            set
            {
                currentUser = value;
                var code = value?.UserId.ToString();
                SessionGlobal._User = value == null ? null : new User();
                LoggedInUserFeature.LoggedUserProfile = value == null ? null : new LoggedUserProfileInfo { UPN = new UpnModel { Value = code, UserCode = code }, ReferenceID = code };
                LoggedInUserFeature.LoggedUserAccount = value == null ? null : new LoggedUserAccountInfo { Password = "" };
            }
        }
    }
}
