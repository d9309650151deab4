using System.Collections.Generic;

namespace QuasaDex.Data.Core.UserPreferences
{
    /// <summary>
    /// The platform's key/value store for user preferences (implemented by the platform).
    /// </summary>
    public interface INMUserPreferencesService
    {
        string GetString(string key);

        void PutString(string key, string value);

        bool GetBool(string key, bool defaultValue);

        void PutBool(string key, bool value);

        int GetInt(string key, int defaultValue);

        void PutInt(string key, int value);

        IList<string> GetList(string key, IList<string> defaultValue);

        void PutList(string key, IList<string> value);

        void Remove(string key);
    }
}
