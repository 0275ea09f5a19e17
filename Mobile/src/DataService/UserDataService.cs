/*
 * Keeps user records in a local SQLite table, using the connection that the LocalDatabaseService
 * base class opens. The token, lookup and delete calls run Init first, so the LocalUserDataModel
 * table exists before they touch it; AddNewUser and GetUsers go straight to the table.
 */
using Mobile.Models;
using Newtonsoft.Json;
using Project.Models.Models;
using Project.Models.Models.UserModels;
using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.DataService
{
    public class UserDataService : LocalDatabaseService
    {
        private readonly SQLiteAsyncConnection _database;

        /// <summary>
        /// The parameterless form uses the app-wide database path.
        /// </summary>
        public UserDataService() : this(App.SqlitePath)
        {
        }

        public UserDataService(string sqlitePath) : base(sqlitePath)
        {
            _database = Database;
        }

        /// <summary>
        /// CreateTableAsync leaves an existing table in place, so calling this before every query
        /// does no harm.
        /// </summary>
        public Task Init() => _database.CreateTableAsync<LocalUserDataModel>();

        /// <summary>
        /// Creates the table when missing and clears every stored user's access token.
        /// </summary>
        public async Task ClearTokens()
        {
            await Init();
            await _database.ExecuteAsync("UPDATE LocalUserDataModel SET AccessToken = NULL");
        }

        /// <summary>
        /// A row with the same primary key is replaced, not duplicated.
        /// </summary>
        public Task AddNewUser(LocalUserDataModel user) => _database.InsertOrReplaceAsync(user);

        public Task<List<LocalUserDataModel>> GetUsers() => _database.Table<LocalUserDataModel>().ToListAsync();

        public async Task<LocalUser> GetUser(string mobileNumber, string loginType)
        {
            await Init();
            // IS lets a null mobile number match rows whose number is null, which = would not. The
            // first match is mapped to LocalUser, or null is returned when no row matches.
            return await _database.FindWithQueryAsync<LocalUser>("SELECT * FROM LocalUserDataModel WHERE MobileNumber IS ? AND LoginType = ?", mobileNumber, loginType);
        }

        /// <summary>
        /// Deletes the stored users of that login type, if any; false when the store refuses the delete.
        /// </summary>
        public async Task<bool> DeleteLocalUserByLoginAsync(string loginType)
        {
            // Init runs outside the try, so a failure to create the table is thrown to the caller
            // rather than returned as false.
            await Init();
            try
            {
                await _database.ExecuteAsync("DELETE FROM LocalUserDataModel WHERE LoginType = ?", loginType);
                return true;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }
    }
}
