namespace QuasaDex.Data.Sqlite
{
    /// <summary>
    /// Base of the table classes that <see cref="INMDatabaseService"/> reads. A table class names its table
    /// with sqlite-net's [Table] and marks properties stored as converted blobs with [NMHookConverter].
    /// </summary>
    public abstract class NMDatabaseObject
    {
    }
}
