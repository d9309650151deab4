namespace QuasaDex.Misc.Core.Backup
{
    /// <summary>
    /// Keeps files out of the device backup (implemented by the platform).
    /// </summary>
    public interface INMBackupService
    {
        /// <summary>
        /// Passing false lets the file be backed up again.
        /// </summary>
        void SetSkipBackupAttribute(string path, bool skipBackup);
    }
}
