using System.IO;
using SQLite;

namespace Mobile.DataService
{
    /// <summary>
    /// Opens the app's local SQLite store (App.SqlitePath unless another file is given).
    /// </summary>
    public class LocalDatabaseService
    {
        protected SQLiteAsyncConnection Database { get; }

        public LocalDatabaseService() : this(App.SqlitePath)
        {
        }

        public LocalDatabaseService(string sqlitePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sqlitePath));
            Database = new SQLiteAsyncConnection(sqlitePath);
        }
    }
}
