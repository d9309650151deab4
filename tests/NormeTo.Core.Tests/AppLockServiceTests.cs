/*
 * Unit-tests the app lock against a settable clock, in-memory preferences and a real messenger
 * hub. The constructor initializes the service and then unlocks it, so each test begins unlocked
 * with a fresh timer. Going to the background is simulated by publishing messages. LockedAfter
 * moves the clock forward and reads IsLocked, so time passes only when a test says so.
 */
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class AppLockServiceTests
    {
        readonly MvxMessengerHub _messenger = new MvxMessengerHub();
        readonly Clock _clock = new Clock();
        readonly UserPreferencesService _preferences = new UserPreferencesService(new MemoryPreferences());
        readonly AppLockService _appLock;

        public AppLockServiceTests()
        {
            _appLock = new AppLockService(_messenger, _preferences, _clock);
            _appLock.Initialize();
            _appLock.UnlockAndResetAppLockTimer();
        }

        bool LockedAfter(int seconds)
        {
            // Advances add up: 59 and then 1 make exactly 60 seconds after going to the
            // background.
            _clock.UtcNow = _clock.UtcNow.AddSeconds(seconds);
            return _appLock.IsLocked;
        }

        [Fact]
        public void BackgroundAppLocksOnceTheChosenIntervalHasPassed()
        {
            Assert.False(_appLock.IsLocked);

            _preferences.AppLockMode = AppLockTimeType.AfterOneMinute;
            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            Assert.False(LockedAfter(59));
            // The lock takes effect at exactly one minute.
            Assert.True(LockedAfter(1));

            _appLock.UnlockAndResetAppLockTimer();
            _preferences.AppLockMode = AppLockTimeType.Immediately;
            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            // Immediately locks at publish time, without any clock advance.
            Assert.True(_appLock.IsLocked);

            // a system view (camera, share sheet) always gets five minutes
            _appLock.UnlockAndResetAppLockTimer();
            _messenger.Publish(new AppDidEnterBackgroundToSystemViewMessage(this));
            Assert.False(LockedAfter(299));
            // 299 and then 1 make exactly five minutes, the fixed time for a system view, whatever
            // the chosen lock time.
            Assert.True(LockedAfter(1));
        }

        [Fact]
        public void SwitchingToEldarelWorkflowSkipsTheNextLock()
        {
            _preferences.AppLockMode = AppLockTimeType.Immediately;
            _messenger.Publish(new SwitchToEldarelWorkflowMessage(this));
            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            // The switch message spares only the next background move; the one after it locks
            // again.
            Assert.False(_appLock.IsLocked);

            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            Assert.True(_appLock.IsLocked);

            // going to the background again while locked does not put the lock off
            _preferences.AppLockMode = AppLockTimeType.AfterFiveMinutes;
            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            Assert.True(_appLock.IsLocked);
        }
    }
}
