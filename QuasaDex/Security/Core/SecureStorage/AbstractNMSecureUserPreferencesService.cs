namespace QuasaDex.Security.Core.SecureStorage
{
    /// <summary>
    /// Base of the platforms' secure user preferences.
    /// </summary>
    public abstract class AbstractNMSecureUserPreferencesService : INMSecureUserPreferencesService
    {
        /// <summary>
        /// Every platform supplies all three; the base adds no behavior.
        /// </summary>
        public abstract string GetString(string key);

        public abstract void PutString(string key, string value);

        public abstract void Remove(string key);
    }
}
