using System.Collections.Generic;
using System.Threading.Tasks;
using Project.Models.Models;

namespace Mobile.DataService
{
    /// <summary>
    /// The user data kept in the local store, and the account details to send.
    /// </summary>
    public class UserData : LocalDatabaseService
    {
        /// <summary>
        /// A store on the current App.SqlitePath.
        /// </summary>
        public static UserData Instance => new UserData();

        public static UserInfoParameters UpdateUserInfoParameters(string profilePicturePath, string fullName, string genderEnum, string age, string mobile, string address, string townCity, string country)
        {
            return new UserInfoParameters
            {
                ProfilePicturePath = profilePicturePath,
                FullName = fullName,
                GenderEnum = genderEnum,
                Age = age,
                Mobile = mobile,
                Address = address,
                TownCity = townCity,
                Country = country
            };
        }

        /// <summary>
        /// Every stored user.
        /// </summary>
        public Task<List<LocalUserDataModel>> GetAllUserData => new LocalUserDataService().GetItemsAsync(true);

        /// <summary>
        /// Deletes every stored user.
        /// </summary>
        public async Task DeleteAllAsync()
        {
            await Database.CreateTableAsync<LocalUserDataModel>();
            await Database.DeleteAllAsync<LocalUserDataModel>();
        }
    }
}
