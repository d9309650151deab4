/*
 * Checks the secure preferences over a dictionary store. With a keystore registered in Mvx, a
 * value is kept under its key plus "Data" rather than in plain form, and a new instance reads it
 * back. Resolving through the plugin without an Android keystore still round-trips.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Security.Core.SecureStorage;
using QuasaDex.Security.Droid.Encryption;
using QuasaDex.Security.Droid.SecureStorage;
using Xunit;

namespace QuasaDex.Security.Droid.Tests
{
    public class SecureUserPreferencesServiceTests
    {
        private readonly FakeUserPreferencesService _preferences = new FakeUserPreferencesService();

        /// <summary>
        /// Each test gets a new class instance, so the static Mvx container is reset before every
        /// test.
        /// </summary>
        public SecureUserPreferencesServiceTests()
        {
            MvxSimpleIoCContainer.Initialize();
        }

        [Fact]
        public void PutString_WithKeystore_StoresEncryptedAndReadsBack()
        {
            Mvx.RegisterSingleton<INMKeystoreService>(new FakeKeystoreService());
            var service = new NMSecureUserPreferencesService(_preferences);

            service.PutString("pin", "1234");

            // Nothing is stored under the plain key, only under the key with "Data" appended.
            Assert.Null(_preferences.GetString("pin"));
            Assert.NotNull(_preferences.GetString("pinData"));
            Assert.Equal("1234", new NMSecureUserPreferencesService(_preferences).GetString("pin"));
        }

        // The service is registered per resolve; this machine's Android host has no keystore.
        [Fact]
        public void PutString_WithoutAndroidKeystore_IsReadBackThroughTheNextResolvedInstance()
        {
            // The plain store has to be registered before the plugin loads.
            Mvx.RegisterSingleton<INMUserPreferencesService>(_preferences);
            new Plugin().Load();

            Mvx.Resolve<INMSecureUserPreferencesService>().PutString("pin", "1234");

            Assert.Equal("1234", Mvx.Resolve<INMSecureUserPreferencesService>().GetString("pin"));
            // Without a keystore, the value is found unencrypted under its own key in the
            // underlying store.
            Assert.Equal("1234", _preferences.GetString("pin"));
        }
    }
}
