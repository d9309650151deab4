namespace QuasaDex.Security.Core.SecureStorage
{
    /// <summary>
    /// User preferences whose values are stored encrypted.
    /// </summary>
    public interface INMSecureUserPreferencesService
    {
        string GetString(string key);

        void PutString(string key, string value);

        void Remove(string key);
    }
}
