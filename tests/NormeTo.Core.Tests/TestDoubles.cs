/*
 * Gives the tested classes in-memory versions of the platform services: HTML and URL decoding
 * through System.Net.WebUtility, a toast service that records messages, a settable clock and a
 * dictionary-backed preferences store. It also turns off parallel test runs for the whole
 * assembly.
 */
using System;
using System.Collections.Generic;
using QuasaDex.Data.Core.UserPreferences;
using NormeTo.Core;

// Mvx holds one static container: the tests that set it up must not run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NormeTo.Core.Tests
{
    // Platform services the tested classes are given; each does only what the platform would.
    class WebUtilityDouble : IWebUtilityService
    {
        public string HtmlDecode(string htmlString) => System.Net.WebUtility.HtmlDecode(htmlString);
        public string UrlDecode(string urlString) => System.Net.WebUtility.UrlDecode(urlString);
    }

    class Toasts : IToastService
    {
        /// <summary>
        /// Messages are kept in the order they were shown, so a test can assert which toasts
        /// appeared and how many.
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        public void ShowToast(string message) => Shown.Add(message);
    }

    class Clock : ITimeService
    {
        /// <summary>
        /// The clock starts at Thursday 10 December 2026, 12:00 UTC, and a test can set it to any
        /// other time.
        /// </summary>
        public DateTime UtcNow { get; set; } = new DateTime(2026, 12, 10, 12, 0, 0, DateTimeKind.Utc);
    }

    class MemoryPreferences : INMUserPreferencesService
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        /// <summary>
        /// An absent key gives the fallback, which GetString makes null. A value stored under a
        /// different type throws InvalidCastException at the cast.
        /// </summary>
        T Get<T>(string key, T fallback) => _values.TryGetValue(key, out var v) ? (T)v : fallback;
        public string GetString(string key) => Get<string>(key, null);
        public void PutString(string key, string value) => _values[key] = value;
        public bool GetBool(string key, bool defaultValue) => Get(key, defaultValue);
        public void PutBool(string key, bool value) => _values[key] = value;
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public void PutInt(string key, int value) => _values[key] = value;
        /// <summary>
        /// GetList returns the stored list itself, so changes a caller makes to it change the
        /// stored value.
        /// </summary>
        public IList<string> GetList(string key, IList<string> defaultValue) => Get(key, defaultValue);
        public void PutList(string key, IList<string> value) => _values[key] = value;
        public void Remove(string key) => _values.Remove(key);
    }
}
