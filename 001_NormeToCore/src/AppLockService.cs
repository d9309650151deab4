/*
 * Decides whether the app is locked by combining an unlock flag with a UTC lock deadline.
 * Background messages set that deadline from the user's lock mode, or to five minutes for the
 * system-view message, and clear the flag. The inactivity timer forces the deadline to now and
 * publishes LockAppMessage when the state turns to locked. Initialize must run before any message
 * has an effect, and a workflow-switch message makes the next background message do nothing.
 */
using System;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Timer;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public class AppLockService : IAppLockService
    {
        private const int WaitTimeout = 300000;

        private readonly IMvxMessenger _messenger;
        private readonly IUserPreferencesService _userPreferencesService;
        private readonly ITimeService _timeService;

        private DateTime _appLockTimeout;
        private bool _isUnlocked;
        private bool _switchToEldarelWorkflow;

        /// <summary>
        /// Tokens are kept in fields because MvvmCross drops a subscription once its token is
        /// garbage collected.
        /// </summary>
        private MvxSubscriptionToken _appDidEnterBackgroundMessageToken;
        private MvxSubscriptionToken _appDidEnterBackgroundOnSystemViewMessageToken;
        private MvxSubscriptionToken _sectionSelectedMessageToken;

        private readonly NMTimer _inactivityTimer;
        private int _inactivityTimerPauseCount;

        public AppLockService(IMvxMessenger messenger,
                              IUserPreferencesService userPreferencesService,
                              ITimeService timeService)
        {
            _messenger = messenger;
            _userPreferencesService = userPreferencesService;
            _timeService = timeService;
            _switchToEldarelWorkflow = false;
            _inactivityTimer = new NMTimer(WaitTimeout, InvokeInactivityTimerElapsed);
            _inactivityTimerPauseCount = 0;
        }

        /// <summary>
        /// At construction the deadline is DateTime.MinValue and the flag is false, so this reads
        /// true until UnlockAndResetAppLockTimer runs.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return _appLockTimeout <= _timeService.UtcNow && !_isUnlocked;
            }
        }

        #region Timer
        public void Initialize()
        {
            _appDidEnterBackgroundMessageToken = _messenger.Subscribe<NMAppDidEnterBackgroundMessage>(OnAppDidEnterBackgroundMessage);
            _appDidEnterBackgroundOnSystemViewMessageToken = _messenger.Subscribe<AppDidEnterBackgroundToSystemViewMessage>(OnAppDidEnterBackgroundMessage);
            _sectionSelectedMessageToken = _messenger.Subscribe<SwitchToEldarelWorkflowMessage>(OnEldarelWorkflowMessage);
        }

        public void UnlockAndResetAppLockTimer()
        {
            _isUnlocked = true;
        }

        /// <summary>
        /// Pauses nest through the counter. After two pauses the count is 2, the first Reset(true)
        /// lowers it to 1 and returns, and the second lowers it to 0 and restarts the timer.
        /// </summary>
        public void ResetInactivityTimer(bool decrementPauseCounter = false)
        {
            if (decrementPauseCounter)
            {
                if (_inactivityTimerPauseCount > 0)
                {
                    _inactivityTimerPauseCount--;
                }
            }

            // Validate that the pause counter is 0. Else skip the method call
            if (_inactivityTimerPauseCount > 0)
            {
                return;
            }
            _inactivityTimer.Cancel();
            _inactivityTimer.Start();
        }

        public void PauseInactivityTimer()
        {
            _inactivityTimer.Cancel();
            _inactivityTimerPauseCount++;
        }
        #endregion

        private void InvokeInactivityTimerElapsed()
        {
            // The state is read before it is forced to locked so the message is published only on
            // the change from unlocked to locked.
            var beforeChanging = IsLocked;

            _appLockTimeout = _timeService.UtcNow;
            _isUnlocked = false;
            _switchToEldarelWorkflow = false;

            if (!beforeChanging)
            {
                //IsLocked changed; publish message about it!
                _messenger.Publish(new LockAppMessage(this));
            }
        }

        private void OnAppDidEnterBackgroundMessage(NMAppDidEnterBackgroundMessage message)
        {
            DateTime newAppLockTimeout = default(DateTime);

            var appLockTimeType = _userPreferencesService.AppLockMode;
            var now = _timeService.UtcNow;

            // The flag is used up here, so only the first background message after a workflow
            // switch is ignored.
            if (_switchToEldarelWorkflow)
            {
                _switchToEldarelWorkflow = false;
                return;
            }

            if (message is AppDidEnterBackgroundToSystemViewMessage)
            {
                newAppLockTimeout = now.AddMinutes(5);
            }
            else
            {
                switch (appLockTimeType)
                {
                    case AppLockTimeType.AfterOneMinute:
                        newAppLockTimeout = now.AddMinutes(1);
                        break;
                    case AppLockTimeType.AfterFiveMinutes:
                        newAppLockTimeout = now.AddMinutes(5);
                        break;
                    default:
                        // Any other mode sets the deadline to now, so the app locks at once.
                        newAppLockTimeout = now;
                        break;
                }
            }

            // If the app is already locked and the new deadline is later, the old deadline is
            // kept. For example, a passed deadline with AfterOneMinute gives now+1 and fails every
            // test, so the app stays locked.
            if (_isUnlocked || _appLockTimeout > now || _appLockTimeout > newAppLockTimeout)
            {
                _appLockTimeout = newAppLockTimeout;
            }

            _inactivityTimer.Cancel();
            // From here IsLocked depends only on the deadline. With AfterOneMinute, an unlocked
            // app stays unlocked for one more minute.
            _isUnlocked = false;
        }

        private void OnEldarelWorkflowMessage(SwitchToEldarelWorkflowMessage message)
        {
            _switchToEldarelWorkflow = true;
        }
    }
}
