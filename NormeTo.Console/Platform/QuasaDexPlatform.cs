/*
 * Registers console versions of the QuasaDex platform services in the Mvx container when the Misc
 * and Data plugins are loaded. Alerts become dialogs opened through the shared Dialogs object, and
 * opened URLs are printed through the supplied print action. The Data plugin builds a single
 * database helper and shares it with the database file service, so deleting the app's database
 * first disposes the connection that reads use. Preferences and the database each take their own
 * lock and open their file or connection on first use. Reachability always answers true, and the
 * transfer monitor does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using Newtonsoft.Json.Linq;
using NormeTo.Core;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Data.Sqlite;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Reachability;
using SQLite;

namespace NormeTo.Console.Platform
{
    /// <summary>This machine's part of the QuasaDex Misc plugin (loaded by QuasaDex.Misc.PluginLoader).</summary>
    public class ConsoleMiscPlugin : IMvxPlugin
    {
        /// <summary>
        /// Handed to the alert service, which opens every alert through it; the print action goes
        /// to the URL service.
        /// </summary>
        private readonly Dialogs _dialogs;
        private readonly Action<string> _print;

        public ConsoleMiscPlugin(Dialogs dialogs, Action<string> print)
        {
            _dialogs = dialogs;
            _print = print;
        }

        public void Load()
        {
            // Each service instance is created now, when Load runs, not on first resolve.
            Mvx.RegisterSingleton<INMDeviceInfoService>(new ConsoleDeviceInfoService());
            Mvx.RegisterSingleton<INMAlertService>(new ConsoleAlertService(_dialogs));
            Mvx.RegisterSingleton<INMVersionService>(new ConsoleVersionService());
            Mvx.RegisterSingleton<INMUrlHelperService>(new ConsoleUrlHelperService(_print));
            Mvx.RegisterSingleton<INMBackupService>(new ConsoleBackupService());
        }
    }

    /// <summary>This machine's part of the QuasaDex Data plugin (loaded by QuasaDex.Data.PluginLoader).</summary>
    public class ConsoleDataPlugin : IMvxPlugin
    {
        private readonly string _dataFolder;

        public ConsoleDataPlugin(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public void Load()
        {
            // This one instance is both registered and given to the file service; with two
            // separate helpers, a Delete would close the wrong connection and leave the registered
            // one open on the file.
            var databaseHelperService = new ConsoleDatabaseHelperService(_dataFolder);
            // The preferences live beside the database, as dataFolder/preferences.json.
            Mvx.RegisterSingleton<INMUserPreferencesService>(new ConsoleUserPreferencesService(Path.Combine(_dataFolder, "preferences.json")));
            Mvx.RegisterSingleton<INMDatabaseHelperService>(databaseHelperService);
            Mvx.RegisterSingleton<INMDatabaseFileService>(new ConsoleDatabaseFileService(databaseHelperService));
        }
    }

    /// <summary>The app believes it runs on an Android phone; model and OS are this machine's.</summary>
    public class ConsoleDeviceInfoService : INMDeviceInfoService
    {
        /// <summary>
        /// Android and Phone are reported whatever the host machine is.
        /// </summary>
        public NMPlatform Platform => NMPlatform.Android;

        public NMFormFactor FormFactor => NMFormFactor.Phone;

        /// <summary>
        /// A machine named BOX on a 64-bit x86 system yields "BOX (X64)".
        /// </summary>
        public string Model => Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")";

        public string OS => RuntimeInformation.OSDescription;
    }

    /// <summary>Prints the alert; the next typed line chooses its button.</summary>
    public class ConsoleAlertService : INMAlertService
    {
        private readonly Dialogs _dialogs;

        public ConsoleAlertService(Dialogs dialogs)
        {
            _dialogs = dialogs;
        }

        public void ShowInfoAlert(string Title, string Text, string NeutralButtonText = "OK", Action neutralAction = null, Action dismissAction = null)
        {
            // A null button text falls back to "OK", so the alert always has one button.
            Show(Title, Text, (NeutralButtonText ?? "OK", neutralAction));
        }

        public void ShowConfirmationAlert(string title, string text, string confirmButtonText, string declineButtonText, Action confirmAction = null, Action declineAction = null, string neutralButtonText = null, Action neutralAction = null)
        {
            // Show drops buttons whose text is null or empty, so an omitted neutral text shows
            // only confirm and decline.
            Show(title, text, (confirmButtonText, confirmAction), (declineButtonText, declineAction), (neutralButtonText, neutralAction));
        }

        public void ShowMultiOptionAlert(string title, string message, string[] options, string declineButtonText, string neutralButtonText, Action neutralAction, Action<int> optionSelectedAction, Action declineAction, string continueButtonText, string choiceDialogTitle)
        {
            // Each option becomes a button whose action passes its own index; for options A and B,
            // the buttons are A, B, decline, neutral, and choosing B calls
            // optionSelectedAction(1).
            var buttons = options.Select((option, index) => (option, (Action)(() => optionSelectedAction?.Invoke(index))))
                .Concat(new[] { (declineButtonText, declineAction), (neutralButtonText, neutralAction) });
            Show(title, message, buttons.ToArray());
        }

        private void Show(string title, string text, params (string text, Action action)[] buttons)
        {
            // The dialog's index refers to this filtered array, not to the arguments; with confirm
            // "Yes", decline "No" and a null neutral, index 1 runs the decline action.
            var shown = buttons.Where(b => !string.IsNullOrEmpty(b.text)).ToArray();
            _dialogs.Open(new Dialog("alert", title, text, shown.Select(b => b.text).ToArray(), (index, _) => shown[index].action?.Invoke()));
        }
    }

    /// <summary>The version of the installed app: the version of NormeTo.Core.</summary>
    public class ConsoleVersionService : INMVersionService
    {
        /// <summary>
        /// Read once per process from the assembly that holds App.
        /// </summary>
        private static readonly System.Version Version = typeof(App).Assembly.GetName().Version;

        public string CurrentVersionName => Version.ToString(3);

        /// <summary>
        /// Packs the parts as two decimal digits each below Major: 1.2.3 gives 10203; codes stay
        /// distinct only while Minor and Build are under 100.
        /// </summary>
        public string CurrentVersionCode => (Version.Major * 10000 + Version.Minor * 100 + Version.Build).ToString();

        /// <summary>
        /// For 1.2.3 this is "1.2.3 (10203)".
        /// </summary>
        public string CurrentVersionString => CurrentVersionName + " (" + CurrentVersionCode + ")";
    }

    /// <summary>Opening a URL prints it.</summary>
    public class ConsoleUrlHelperService : INMUrlHelperService
    {
        private readonly Action<string> _print;

        public ConsoleUrlHelperService(Action<string> print)
        {
            _print = print;
        }

        /// <summary>
        /// Only absolute, well-formed URIs pass; a relative path such as "docs/a" returns false.
        /// </summary>
        public bool CanOpenUrl(string url) => Uri.IsWellFormedUriString(url, UriKind.Absolute);

        /// <summary>
        /// Prints the URL without checking CanOpenUrl first.
        /// </summary>
        public void OpenUrl(string url) => _print("(open " + url + ")");
    }

    /// <summary>Nothing of this machine's data folder goes into a device backup, so there is nothing to mark.</summary>
    public class ConsoleBackupService : INMBackupService
    {
        /// <summary>
        /// Intentionally empty: the path and the flag are ignored.
        /// </summary>
        public void SetSkipBackupAttribute(string path, bool skipBackup)
        {
        }
    }

    /// <summary>The user preferences: a JSON file in the data folder, written on every change.</summary>
    public class ConsoleUserPreferencesService : INMUserPreferencesService
    {
        /// <summary>
        /// Guards _values and every file write; each public read and write goes through Get, Put or
        /// Remove under it.
        /// </summary>
        private readonly object _lock = new object();
        private readonly string _path;
        private JObject _values;

        public ConsoleUserPreferencesService(string path)
        {
            _path = path;
        }

        public string GetString(string key) => Get<string>(key, null);

        public void PutString(string key, string value) => Put(key, value);

        public bool GetBool(string key, bool defaultValue) => Get(key, defaultValue);

        public void PutBool(string key, bool value) => Put(key, value);

        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);

        public void PutInt(string key, int value) => Put(key, value);

        /// <summary>
        /// A missing key or JSON null returns defaultValue; a stored array comes back as a new
        /// List&lt;string&gt;.
        /// </summary>
        public IList<string> GetList(string key, IList<string> defaultValue) => Get<List<string>>(key, null) ?? defaultValue;

        /// <summary>
        /// A null list is stored as JSON null, which Get later treats as a missing key.
        /// </summary>
        public void PutList(string key, IList<string> value) => Put(key, value == null ? null : JArray.FromObject(value));

        public void Remove(string key)
        {
            lock (_lock)
            {
                // Even removing an absent key rewrites the whole file.
                Values.Remove(key);
                Save();
            }
        }

        /// <summary>
        /// The file is read only on first access, and an absent file starts an empty object; later
        /// saves write this in-memory object, so a change made to the file after that read is
        /// overwritten. If the JSON does not parse, _values stays null and every access throws
        /// again.
        /// </summary>
        private JObject Values => _values ?? (_values = File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject());

        private T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                var token = Values[key];
                // A missing key or an explicit JSON null yields the default; otherwise ToObject
                // converts the token and throws if it cannot, such as a stored "abc" read with
                // GetInt.
                return token == null || token.Type == JTokenType.Null ? defaultValue : token.ToObject<T>();
            }
        }

        private void Put(string key, JToken value)
        {
            lock (_lock)
            {
                // A null value is kept as a JSON null token rather than removing the key.
                Values[key] = value ?? JValue.CreateNull();
                Save();
            }
        }

        private void Save()
        {
            // Writes the whole object on every change; the data folder must already exist, or
            // WriteAllText throws.
            File.WriteAllText(_path, Values.ToString());
        }
    }

    /// <summary>The app's SQLite file in the data folder, opened on first use; one connection, one action at a time.</summary>
    public class ConsoleDatabaseHelperService : INMDatabaseHelperService
    {
        /// <summary>
        /// Serializes every read action, write action and Close on the one shared connection.
        /// </summary>
        private readonly object _lock = new object();
        private SQLiteConnection _connection;

        public ConsoleDatabaseHelperService(string dataFolder)
        {
            // Fixed at construction as dataFolder/normeto.db3.
            DatabaseFilePath = Path.Combine(dataFolder, DatabaseFileName);
        }

        public string DatabaseFilePath { get; }

        public string DatabaseFileName => "normeto.db3";

        public void RunWriteAction(Action<SQLiteConnection> action)
        {
            // The action runs while the lock is held, so other threads wait; Monitor is reentrant,
            // so a nested call on the same thread does not block.
            lock (_lock)
                action(Connection);
        }

        public T RunReadAction<T>(Func<SQLiteConnection, T> func)
        {
            lock (_lock)
                return func(Connection);
        }

        /// <summary>
        /// Opened on the first action and opened again after Close has cleared it.
        /// </summary>
        private SQLiteConnection Connection => _connection ?? (_connection = new SQLiteConnection(DatabaseFilePath));

        internal void Close(string databasePath)
        {
            lock (_lock)
            {
                // Full paths are compared, so a relative and an absolute form of the same file
                // match; any other path leaves the connection open.
                if (_connection != null && Path.GetFullPath(databasePath) == Path.GetFullPath(DatabaseFilePath))
                {
                    _connection.Dispose();
                    // Cleared so that the next action opens a new connection.
                    _connection = null;
                }
            }
        }
    }

    /// <summary>Deletes a database file (closing the app's connection to it first).</summary>
    public class ConsoleDatabaseFileService : INMDatabaseFileService
    {
        private readonly ConsoleDatabaseHelperService _databaseHelperService;

        public ConsoleDatabaseFileService(ConsoleDatabaseHelperService databaseHelperService)
        {
            _databaseHelperService = databaseHelperService;
        }

        public void Delete(string databasePath)
        {
            // Releases the app's handle on the file before deleting it; for any other path, only
            // File.Delete runs.
            _databaseHelperService.Close(databasePath);
            File.Delete(databasePath);
        }
    }

    /// <summary>The stand-in bank runs inside this program, so it is always reachable.</summary>
    public class ConsoleReachabilityService : INMReachabilityService
    {
        /// <summary>
        /// Handlers are discarded, and the event is never raised.
        /// </summary>
        public event EventHandler<bool> InternetConnectionAvailabilityChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Always true, as an already completed task.
        /// </summary>
        public Task<bool> IsInternetConnectionAvailableAsync() => Task.FromResult(true);
    }

    /// <summary>There is no network activity indicator to turn on or off.</summary>
    public class ConsoleDataTransferMonitorService : INMDataTransferMonitorService
    {
        /// <summary>
        /// Both calls are intentionally empty.
        /// </summary>
        public void StartDataTransfer()
        {
        }

        public void StopDataTransfer()
        {
        }
    }
}
