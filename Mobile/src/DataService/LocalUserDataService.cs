using System.Collections.Generic;
using System.Threading.Tasks;
using Project.Models.Models;

namespace Mobile.DataService
{
    /// <summary>
    /// The signed-in users kept in the local store.
    /// </summary>
    public class LocalUserDataService : LocalDatabaseService
    {
        /// <summary>
        /// Reads every stored user from the store (there is no cache, so each read is fresh).
        /// </summary>
        public async Task<List<LocalUserDataModel>> GetItemsAsync(bool forceRefresh)
        {
            await Database.CreateTableAsync<LocalUserDataModel>();
            return await Database.Table<LocalUserDataModel>().ToListAsync();
        }
    }
}
