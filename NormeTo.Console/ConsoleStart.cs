using System;
using System.IO;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.PhoneCall;
using NormeTo.Console.Platform;
using NormeTo.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Reachability;

namespace NormeTo.Console
{
    /// <summary>
    /// What the phone's platform project does at start, for this machine: registers the platform services, loads
    /// the plugins, creates NormeTo.Core's App, initializes it, starts its app start and reports the launch.
    /// Create and launch it on the thread that plays the UI thread.
    /// </summary>
    public sealed class ConsoleStart
    {
        private readonly TextWriter _output;

        public ConsoleStart(string dataFolder, TextWriter output, TextWriter trace)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            _output = output;
            Print = PrintLine;
            Trace = trace;
            Ui = new UiThread(e => Print("(unhandled " + e.GetType().Name + ": " + e.Message + ")"));
            Dialogs = new Dialogs(Ui);
            Presenter = new ConsolePresenter(Ui, Print);
            Presenter.VisibleChanged += (before, now) => ShowPosition(now);
            Presenter.VisibleChanged += (before, now) => EldarelCapture.Attach(now, this);
        }

        /// <summary>The data folder: the setting NORMETO_DATA, else the folder .normeto in the user's home.</summary>
        public static string DataFolderSetting()
        {
            var setting = Environment.GetEnvironmentVariable("NORMETO_DATA");
            return string.IsNullOrEmpty(setting)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".normeto")
                : setting;
        }

        public string DataFolder { get; }
        public Action<string> Print { get; }
        public TextWriter Trace { get; }
        public UiThread Ui { get; }
        public Dialogs Dialogs { get; }
        public ConsolePresenter Presenter { get; }
        public App App { get; private set; }

        /// <summary>Writes text without ending the line (a prompt).</summary>
        public void PrintInline(string text)
        {
            lock (_output)
            {
                _output.Write(text);
                _output.Flush();
            }
        }

        private void PrintLine(string text)
        {
            lock (_output)
                _output.WriteLine(text);
        }

        /// <summary>Starts the app; the returned batch is done when the async work of the start has finished.</summary>
        public UiThread.Batch Launch()
        {
            Directory.CreateDirectory(DataFolder);
            // the stand-in bank keeps its data file beside the app's data unless told otherwise
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DDBAC_BANK_DATA")))
                Environment.SetEnvironmentVariable("DDBAC_BANK_DATA", Path.Combine(DataFolder, "bank.json"));

            MvxSimpleIoCContainer.Initialize();
            RegisterMvxServices();
            LoadPlugins();
            RegisterPlatformServices();

            var batch = Ui.StartBatch();
            App = new App();
            App.Initialize();
            Mvx.Resolve<IMvxAppStart>().Start();
            App.AppFinishedLaunching();
            return batch;
        }

        private void RegisterMvxServices()
        {
            Mvx.RegisterSingleton<IMvxTrace>(new ConsoleTrace(Trace));
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(Ui);
            Mvx.RegisterSingleton<IMvxViewPresenter>(Presenter);
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            Mvx.RegisterSingleton<IMvxFileStore>(new MvxIoFileStore(DataFolder));
            Mvx.RegisterSingleton<IMvxPhoneCallTask>(new ConsolePhoneCallTask(Print));
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(new ConsoleAndroidGlobals());
        }

        /// <summary>
        /// The QuasaDex plugin loaders get this machine's plugins; the bootstrap actions of the loaded assemblies
        /// (QuasaDex.Security.Droid has the QuasaDex Data and Misc ones) run them; then the security plugin loads.
        /// </summary>
        private void LoadPlugins()
        {
            var dataPlugin = new ConsoleDataPlugin(DataFolder);
            var miscPlugin = new ConsoleMiscPlugin(Dialogs, Print);
            QuasaDex.Data.PluginLoader.RegisterPlatformPlugin(dataPlugin);
            QuasaDex.Misc.PluginLoader.RegisterPlatformPlugin(miscPlugin);

            var bootstrapActions = typeof(QuasaDex.Security.Droid.Plugin).Assembly.GetTypes()
                .Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.FullName);
            foreach (var type in bootstrapActions)
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();

            new QuasaDex.Security.Droid.Plugin().Load();
        }

        /// <summary>
        /// The map's view: it shows the position of the setting NORMETO_LOCATION and centres the map on it; a search
        /// that finds places centres the map on the first one.
        /// </summary>
        private static async void ShowPosition(IMvxViewModel viewModel)
        {
            var location = Mvx.Resolve<ILocationService>() as ConsoleLocationService;
            if (!(viewModel is PointOfInterestMapViewModel map))
                return;
            map.PropertyChanged -= ShowSearchedPlace;
            map.PropertyChanged += ShowSearchedPlace;
            if (location == null || !location.HasPosition)
                return;
            map.UpdateForShowingUserLocation();
            await map.UpdateCurrentLocation(location.GetCurrentLocationLatitude(), location.GetCurrentLocationLongitude());
            await map.UpdateMapViewRegion(location.GetCurrentLocationLatitude(), location.GetCurrentLocationLongitude());
        }

        private static async void ShowSearchedPlace(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var map = (PointOfInterestMapViewModel)sender;
            var place = e.PropertyName == nameof(map.GeolocationSearchResults) ? map.GeolocationSearchResults.FirstOrDefault() : null;
            if (place == null)
                return;
            map.UpdateForShowingSearchedGeoLocation();
            await map.UpdateMapViewRegion(place.Latitude, place.Longitude);
        }

        /// <summary>The platform services NormeTo.Core asks for but does not implement.</summary>
        private void RegisterPlatformServices()
        {
            Mvx.RegisterSingleton<INMReachabilityService>(new ConsoleReachabilityService());
            Mvx.RegisterSingleton<INMDataTransferMonitorService>(new ConsoleDataTransferMonitorService());

            Mvx.RegisterSingleton<IConfigurationService>(new ConsoleConfigurationService());
            Mvx.RegisterSingleton<IPhoneCallService>(() => new ConsolePhoneCallService(Mvx.Resolve<IConfigurationService>(), Mvx.Resolve<INMAlertService>(), Mvx.Resolve<IMvxPhoneCallTask>(), Print));
            var location = new ConsoleLocationService(Environment.GetEnvironmentVariable("NORMETO_LOCATION"));
            Mvx.RegisterSingleton<ILocationService>(location);
            Mvx.RegisterSingleton<ICryptoService>(new ConsoleCryptoService());
            Mvx.RegisterSingleton<IRandomBytesGeneratorService>(new ConsoleRandomBytesGeneratorService());
            Mvx.RegisterSingleton<ISecureMessagingService>(new ConsoleSecureMessagingService());
            Mvx.RegisterSingleton<IWebUtilityService>(new ConsoleWebUtilityService());
            Mvx.RegisterSingleton<ISharingService>(new ConsoleSharingService(DataFolder, Print));
            Mvx.RegisterSingleton<IToastService>(new ConsoleToastService(Print));
            Mvx.RegisterSingleton<ITextInputAlertService>(new ConsoleTextInputAlertService(Dialogs));
            Mvx.RegisterSingleton<ITimeZoneInfoService>(new ConsoleTimeZoneInfoService());
            Mvx.RegisterSingleton<IViewCacheService>(new ConsoleViewCacheService());
            Mvx.RegisterSingleton<IReverseGeocoderService>(new ConsoleReverseGeocoderService(Print));
            Mvx.RegisterSingleton<ICameraPermissionsService>(new ConsoleCameraPermissionsService());
            Mvx.RegisterSingleton<ICashLogoService>(() => new CashLogoService(new System.Net.Http.HttpClientHandler()));
            Mvx.RegisterSingleton<IOpenMapApplicationService>(new ConsoleOpenMapApplicationService(location, Print));
            Mvx.RegisterSingleton<IExternalProgramService>(new ConsoleExternalProgramService(Print));
            Mvx.RegisterSingleton<IRDHKeyFileManager>(new ConsoleRDHKeyFileManager(DataFolder));
            Mvx.RegisterSingleton<INoTimeToUpdateQuasaDexNowService>(new ConsoleNoTimeToUpdateQuasaDexNowService());
        }
    }
}
