/*
 * Runs the fingerprint keychain over the fakes, so the prompt succeeds at once. It checks that a
 * saved password loads back, and that a load with nothing saved gives null without stopping later
 * saves and loads.
 */
using System.Threading.Tasks;
using QuasaDex.Security.Droid.Fingerprint;
using Xunit;

namespace QuasaDex.Security.Droid.Tests
{
    public class FingerprintKeychainServiceTests
    {
        /// <summary>
        /// xUnit builds a new test class for each test, so each test starts with empty preferences.
        /// </summary>
        private readonly NMFingerprintKeychainService _keychain = new NMFingerprintKeychainService(
            new FakeUserPreferencesService(),
            new FakeFingerprintService(),
            new FakeFingerprintUiService(),
            new FakeFingerprintKeystoreService());

        [Fact]
        public async Task SavePassword_ThenLoadPassword_GivesThePasswordBack()
        {
            await _keychain.SavePassword("login", "s3cret");

            Assert.Equal("s3cret", await _keychain.LoadPassword("login"));
        }

        [Fact]
        public async Task LoadPassword_WithNothingSaved_AnswersNullAndLaterLoadsStillWork()
        {
            Assert.Null(await _keychain.LoadPassword("login"));

            await _keychain.SavePassword("login", "s3cret");

            Assert.Equal("s3cret", await _keychain.LoadPassword("login"));
        }
    }
}
