using Mobile.Models;
using Newtonsoft.Json;
using Project.Models.Models.UserModels;
using SQLite;

namespace Mobile.DataService
{
    /// <summary>
    /// Local store for user data, built on the shared local database service.
    /// </summary>
    public class UserDataService : LocalDatabaseService
    {
        private readonly SQLiteAsyncConnection _database;
    }
}
