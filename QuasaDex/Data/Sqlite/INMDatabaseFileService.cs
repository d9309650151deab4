namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Deletes database files (implemented by the platform).
    /// </summary>
    public interface INMDatabaseFileService
    {
        void Delete(string databasePath);
    }
}
