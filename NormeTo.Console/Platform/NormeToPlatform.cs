/*
 * Console implementations of the app's platform services; most send their output to a print
 * delegate or to files under the data folder. Many services share one pattern: the constructor
 * stores an Action<string>, and each call prints one bracketed line such as "(toast: …)". The text
 * prompts put a Dialog on the shared Dialogs queue and return a task that completes only when that
 * dialog's Chosen callback runs with the button index and the typed text. The map service reads
 * the position that the location service parsed, and the geocoder searches the addresses of the
 * app's points of interest. Encryption is AES-GCM with a fresh random nonce for each message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.PhoneCall;
using NormeTo.Core;
using QuasaDex.Misc.Core.Alerts;
using SecureMessaging.Crypto;

namespace NormeTo.Console.Platform
{
    /// <summary>The app's configuration on this machine; its one backend is the stand-in bank inside the program.</summary>
    public class ConsoleConfigurationService : AbstractConfigurationService
    {
        public override AppBuildConfig BuildConfig => AppBuildConfig.Develop;

        /// <summary>
        /// This is the only backend address the app is given.
        /// </summary>
        public override string[] BackendUrls { get; } = { "inprocess://stand-in-bank" };

        public override string RadaeePDFCompanyName => string.Empty;
        public override string RadaeePDFCompanyEmail => string.Empty;
        public override string RadaeePDFProductKey => string.Empty;

        public override string EldarelVisionClientId => string.Empty;
        public override string EldarelVisionClientSecret => string.Empty;
        public override string EldarelVisionEmailDomain => string.Empty;

        public override IList<CertificatePin> BasicCertificatePins { get; } = new List<CertificatePin>();
    }

    /// <summary>Phone calls go through IMvxPhoneCallTask; dialing a number prints it.</summary>
    public class ConsolePhoneCallService : AbstractPhoneCallService
    {
        private readonly Action<string> _print;

        public ConsolePhoneCallService(IConfigurationService configurationService, INMAlertService alertService, IMvxPhoneCallTask phoneCallTask, Action<string> print)
            : base(configurationService, alertService, phoneCallTask)
        {
            _print = print;
        }

        /// <summary>
        /// Dialing prints the number, e.g. "(dial 0301234)".
        /// </summary>
        protected override void DialPhoneNumber(string number) => _print("(dial " + number + ")");

        public override bool SupportsPhoneCalls() => true;
    }

    /// <summary>The current position comes from the setting NORMETO_LOCATION ("latitude,longitude"); distances on a sphere, in metres (as the map's distance text takes them).</summary>
    public class ConsoleLocationService : AbstractLocationService
    {
        private const double EarthRadiusInMetres = 6371000.0;

        public ConsoleLocationService(string location)
        {
            // The setting must be exactly two invariant-culture numbers, e.g. "52.52,13.40";
            // spaces around them are allowed. German decimal commas, as in "52,52,13,40", split
            // into four parts, so no position is set and HasPosition stays false. A null setting
            // behaves the same.
            var parts = (location ?? string.Empty).Split(',');
            double latitude, longitude;
            if (parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                SetCurrentLocation(latitude, longitude);
                HasPosition = true;
            }
        }

        /// <summary>Whether the setting gave a position (a phone without a position fix gives none).</summary>
        public bool HasPosition { get; }

        /// <summary>
        /// Haversine formula on a sphere with the mean Earth radius. Example: (52,13) to (53,13)
        /// gives dLatitude 0.017453 rad and a = sin²(0.0087266) ≈ 7.615e-5. The central angle
        /// 2·atan2(√a, √(1−a)) ≈ 0.017453 rad, times 6,371,000 m, is about 111,195 m.
        /// </summary>
        public override double CalculateDistanceBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude)
        {
            double Radians(double degrees) => degrees * Math.PI / 180.0;
            var dLatitude = Radians(secondLatitude - firstLatitude);
            var dLongitude = Radians(secondLongitude - firstLongitude);
            var a = Math.Sin(dLatitude / 2) * Math.Sin(dLatitude / 2)
                + Math.Cos(Radians(firstLatitude)) * Math.Cos(Radians(secondLatitude)) * Math.Sin(dLongitude / 2) * Math.Sin(dLongitude / 2);
            return EarthRadiusInMetres * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }

    /// <summary>AES-GCM: the context is authenticated with the data; the result is nonce, tag and cipher text.</summary>
    public class ConsoleCryptoService : ICryptoService
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;

        public byte[] Encrypt(byte[] data, byte[] key, byte[] context)
        {
            // Layout: nonce, then tag, then cipher text, which is as long as the data. Example: 5
            // data bytes give 33 bytes, with the nonce at 0–11, the tag at 12–27 and the cipher
            // text at 28–32.
            var result = new byte[NonceSize + TagSize + data.Length];
            var nonce = result.AsSpan(0, NonceSize);
            // A new random nonce for every message; reusing a nonce under the same key would break
            // GCM's guarantees.
            RandomNumberGenerator.Fill(nonce);
            // The context is the associated data, so Decrypt must be given the same context. The
            // key must be 16, 24 or 32 bytes long, or AesGcm throws.
            using (var aes = new AesGcm(key, TagSize))
                aes.Encrypt(nonce, data, result.AsSpan(NonceSize + TagSize), result.AsSpan(NonceSize, TagSize), context);
            return result;
        }

        public byte[] Decrypt(byte[] data, byte[] key, byte[] context)
        {
            // Input shorter than 28 bytes gives a negative length here, and the array creation
            // throws.
            var result = new byte[data.Length - NonceSize - TagSize];
            using (var aes = new AesGcm(key, TagSize))
                aes.Decrypt(data.AsSpan(0, NonceSize), data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize), result, context);
            return result;
        }
    }

    public class ConsoleRandomBytesGeneratorService : IRandomBytesGeneratorService
    {
        public Task<byte[]> GetRandomBytes(int length) => Task.FromResult(RandomNumberGenerator.GetBytes(length));
    }

    /// <summary>One-time passwords (telephone banking) with SecureMessaging.Crypto's TOTP.</summary>
    public class ConsoleSecureMessagingService : ISecureMessagingService
    {
        public Task<string> GenerateTOTP(byte[] seed, long timeStep, int lenght)
        {
            // The library hands back the password as bytes; they are read as ASCII characters to
            // give the string.
            return Task.FromResult(Encoding.ASCII.GetString(TOTPCrypto.CreateSHA1TOTP(seed, timeStep, lenght).Value));
        }
    }

    public class ConsoleWebUtilityService : IWebUtilityService
    {
        public string HtmlDecode(string htmlString) => WebUtility.HtmlDecode(htmlString);

        public string UrlDecode(string urlString) => WebUtility.UrlDecode(urlString);
    }

    /// <summary>Shared texts, e-mails and PDFs are written into the "shared" folder of the data folder; the path is printed.</summary>
    public class ConsoleSharingService : ISharingService
    {
        private readonly string _folder;
        private readonly Action<string> _print;

        public ConsoleSharingService(string dataFolder, Action<string> print)
        {
            _folder = Path.Combine(dataFolder, "shared");
            _print = print;
        }

        public Task<bool> SendEmail(string recipient, string subject, string body, bool isHtml = true)
        {
            Write("mail", isHtml ? ".html" : ".txt", "To: " + recipient + "\nSubject: " + subject + "\n\n" + body);
            return Task.FromResult(true);
        }

        public Task<bool> ShareData(string subject, string body)
        {
            Write("shared", ".txt", subject + "\n\n" + body);
            return Task.FromResult(true);
        }

        public async Task<bool> SendEmailWithAttachment(string recipient, string subject, string body, EmailAttachment attachment, bool isHtml = true)
        {
            // The mail text is written first, to its own file, then the attachment to a second
            // file.
            await SendEmail(recipient, subject, body, isHtml);
            // The attachment keeps its own name and extension, with a timestamp added before the
            // extension.
            var path = NewPath(Path.GetFileNameWithoutExtension(attachment.Name), Path.GetExtension(attachment.Name));
            using (var file = File.Create(path))
                await attachment.Content.CopyToAsync(file);
            _print("(attachment written: " + path + ")");
            return true;
        }

        public Task<bool> SharePdf(Uri uri)
        {
            // The copy is named after the file the URI points to, and the extension is forced to
            // ".pdf".
            var path = NewPath(Path.GetFileNameWithoutExtension(uri.LocalPath), ".pdf");
            // File.Copy does not overwrite, so it throws if the new path already exists.
            File.Copy(uri.LocalPath, path);
            _print("(PDF shared: " + path + ")");
            return Task.FromResult(true);
        }

        private void Write(string name, string extension, string text)
        {
            var path = NewPath(name, extension);
            File.WriteAllText(path, text);
            _print("(" + name + " written: " + path + ")");
        }

        private string NewPath(string name, string extension)
        {
            // The folder is created on first use; CreateDirectory does nothing if it exists.
            Directory.CreateDirectory(_folder);
            // Files are named name-yyyyMMdd-HHmmss-fff plus the extension, in local time, so two
            // writes with the same name in the same millisecond get the same path.
            return Path.Combine(_folder, name + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + extension);
        }
    }

    public class ConsoleToastService : IToastService
    {
        private readonly Action<string> _print;

        public ConsoleToastService(Action<string> print)
        {
            _print = print;
        }

        public void ShowToast(string message) => _print("(toast: " + message + ")");
    }

    /// <summary>A text prompt: the next typed line is the text, the one after it the button.</summary>
    public class ConsoleTextInputAlertService : ITextInputAlertService
    {
        private readonly Dialogs _dialogs;

        public ConsoleTextInputAlertService(Dialogs dialogs)
        {
            _dialogs = dialogs;
        }

        public Task<string> ShowTextInputAlertOnMainThread(string title, string message, string textFieldContent, string buttonTextConfirm, string buttonTextDecline)
        {
            // Continuations of the awaiting code do not run inline inside SetResult, that is
            // inside the dialog's Chosen callback; they are scheduled to run separately.
            var result = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            _dialogs.Open(new Dialog("input", title, message, new[] { buttonTextConfirm, buttonTextDecline },
                (button, text) => result.SetResult(button == 0 ? Entered(text, textFieldContent) : null), asksForText: true));
            return result.Task;
        }

        public Task<TextInputWithAlternateConfirmationResult> ShowTextInputAlertWithAlternateConfirmationOnMainThread(string title, string message, string textFieldContent, string buttonTextConfirm, string buttonTextAlternateConfirm, string buttonTextDecline)
        {
            // Indexed by the chosen button, in the order the buttons are passed to the Dialog: 0
            // is confirm, 1 is the alternate confirm, 2 is decline.
            var states = new[]
            {
                TextInputWithAlternateConfirmationResult.ConfirmationState.Confirmed,
                TextInputWithAlternateConfirmationResult.ConfirmationState.AlternativelyConfirmed,
                TextInputWithAlternateConfirmationResult.ConfirmationState.Aborted
            };
            var result = new TaskCompletionSource<TextInputWithAlternateConfirmationResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            _dialogs.Open(new Dialog("input", title, message, new[] { buttonTextConfirm, buttonTextAlternateConfirm, buttonTextDecline },
                (button, text) => result.SetResult(new TextInputWithAlternateConfirmationResult(states[button] == TextInputWithAlternateConfirmationResult.ConfirmationState.Aborted ? null : Entered(text, textFieldContent), states[button])),
                asksForText: true));
            return result.Task;
        }

        // an empty line keeps the text the field was filled with
        private static string Entered(string text, string textFieldContent) => string.IsNullOrEmpty(text) ? textFieldContent : text;
    }

    /// <summary>German time: the zone Europe/Berlin of this machine's time zone data.</summary>
    public class ConsoleTimeZoneInfoService : ITimeZoneInfoService
    {
        /// <summary>
        /// Throws TimeZoneNotFoundException if the machine's time zone data lacks this zone.
        /// </summary>
        public TimeZoneInfo GetGermanTimeZoneInfo() => TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
    }

    /// <summary>The console keeps no views to cache.</summary>
    public class ConsoleViewCacheService : IViewCacheService
    {
        public void ClearCachedViews()
        {
        }
    }

    /// <summary>This machine has no geocoder: a search finds the addresses the app knows (its points of interest); none found is said.</summary>
    public class ConsoleReverseGeocoderService : IReverseGeocoderService
    {
        private readonly Action<string> _print;

        public ConsoleReverseGeocoderService(Action<string> print)
        {
            _print = print;
        }

        public async Task<IList<Geolocation>> FindGeolocationsForSearchString(string searchString, double centerLatitude, double centerLongitude, double latitudeDelta, double longitudeDelta)
        {
            // Matching is a case-insensitive substring test on each point's address. Points
            // without an address never match. An empty search string matches every point that has
            // an address, because IndexOf of "" is 0.
            var known = await Mvx.Resolve<IPointOfInterestDataService>().GetPointsOfInterest();
            IList<Geolocation> found = known.Where(p => p.Address != null && p.Address.IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(p => new Geolocation { Title = p.Address, Latitude = p.Latitude, Longitude = p.Longitude }).ToList();
            if (found.Count == 0)
                _print("(no place found for \"" + searchString + "\")");
            return found;
        }
    }

    /// <summary>This machine has no camera: the scan screen takes the code's text as typed (QrCodeText, then Close).</summary>
    public class ConsoleCameraPermissionsService : ICameraPermissionsService
    {
        /// <summary>
        /// Permission is reported as granted on every call.
        /// </summary>
        public bool HasCameraPermissions() => true;
    }

    /// <summary>Opening the map application prints the route from the phone's position (if it has one) to the point.</summary>
    public class ConsoleOpenMapApplicationService : IOpenMapApplicationService
    {
        private readonly ConsoleLocationService _location;
        private readonly Action<string> _print;

        public ConsoleOpenMapApplicationService(ConsoleLocationService location, Action<string> print)
        {
            _location = location;
            _print = print;
        }

        // the map application routes from where the phone is, whatever position the app hands over
        public void OpenSystemMapApplication(double currentLat, double currentLong, PointOfInterest poi)
        {
            // Without a position the "from" part is left out, e.g. "(map: route to Branch at
            // 52.5,13.4)". A null poi prints empty name and coordinates.
            var from = _location.HasPosition ? string.Format(CultureInfo.InvariantCulture, "from {0},{1} ", _location.GetCurrentLocationLatitude(), _location.GetCurrentLocationLongitude()) : "";
            _print(string.Format(CultureInfo.InvariantCulture, "(map: route {0}to {1} at {2},{3})", from, poi?.Name, poi?.Latitude, poi?.Longitude));
        }

    }

    /// <summary>Opening a browser prints the URL.</summary>
    public class ConsoleExternalProgramService : IExternalProgramService
    {
        private readonly Action<string> _print;

        public ConsoleExternalProgramService(Action<string> print)
        {
            _print = print;
        }

        public void OpenBrowser(string url) => _print("(browser: " + url + ")");
    }

    /// <summary>Old RDH key files are the files in the "keyfiles" folder of the data folder.</summary>
    public class ConsoleRDHKeyFileManager : IRDHKeyFileManager
    {
        private readonly string _folder;

        public ConsoleRDHKeyFileManager(string dataFolder)
        {
            _folder = Path.Combine(dataFolder, "keyfiles");
        }

        public Task<IList<string>> FindRDHKeyFiles()
        {
            // A missing folder yields an empty list, not an error. The full paths are sorted.
            IList<string> files = Directory.Exists(_folder) ? Directory.GetFiles(_folder).OrderBy(f => f).ToList() : new List<string>();
            return Task.FromResult(files);
        }

        public Task<byte[]> ReadRDHKeyFile(string rdhKeyFilePath)
        {
            // A missing file yields null rather than an exception.
            return Task.FromResult(File.Exists(rdhKeyFilePath) ? File.ReadAllBytes(rdhKeyFilePath) : null);
        }

        public Task DeleteRDHKeyFile(string rdhKeyFilePath)
        {
            // File.Delete does not throw when the file is already gone.
            File.Delete(rdhKeyFilePath);
            return Task.CompletedTask;
        }
    }

    /// <summary>An Android phone is no iPhone X.</summary>
    public class ConsoleNoTimeToUpdateQuasaDexNowService : INoTimeToUpdateQuasaDexNowService
    {
        /// <summary>
        /// Always false here.
        /// </summary>
        public bool DeviceIsIphoneX => false;
    }
}
