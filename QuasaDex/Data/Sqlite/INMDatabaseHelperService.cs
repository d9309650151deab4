using System;
using SQLite;

namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Owns the app's database file and its connection, and runs reads and writes on it one at a time
    /// (implemented by the platform).
    /// </summary>
    public interface INMDatabaseHelperService
    {
        string DatabaseFilePath { get; }

        string DatabaseFileName { get; }

        void RunWriteAction(Action<SQLiteConnection> action);

        T RunReadAction<T>(Func<SQLiteConnection, T> func);
    }
}
