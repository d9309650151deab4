using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Await completion before relying on RDH key data being in the database.
    /// </summary>
    public interface IRDHKeyFileMigrator
    {
        // imports key files to the database
        Task MigrateKeyFilesToDatabase();
    }
}
