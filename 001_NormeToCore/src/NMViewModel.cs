/*
 * Closes the locked-app screen when the app returns to the foreground. On appearing, the view
 * model subscribes once to the foreground message. When that message arrives, the handler
 * unsubscribes, reads the lock state and closes the view model. It then does nothing more if app
 * setup is incomplete; otherwise it shows the unlock screen if the app was locked, or unlocks and
 * restarts the lock timer.
 */
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using System;

namespace NormeTo.Core
{
    public class AppLockedViewModel : NMViewModel
    {
        private readonly IUserPreferencesService mUserPreferencesService;
        private readonly IAppLockService mAppLockService;
        private readonly IMvxMessenger mMvxMessenger;
        /// <summary>
        /// Null means no foreground subscription is active; the token is kept so the subscription
        /// can be removed later.
        /// </summary>
        private MvxSubscriptionToken mAppWillEnterForegroundToken;

        public AppLockedViewModel(IUserPreferencesService userPreferencesService, IAppLockService appLockService, IMvxMessenger messenger)
        {
            mUserPreferencesService = userPreferencesService;
            mAppLockService = appLockService;
            mMvxMessenger = messenger;
        }

        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // The null check keeps repeated appearances from adding duplicate subscriptions.
            if (mAppWillEnterForegroundToken == null)
            {
                mAppWillEnterForegroundToken = mMvxMessenger.Subscribe<NMAppWillEnterForegroundMessage>(appWillEnterForegroundAction);
            }
        }

        private void appWillEnterForegroundAction(NMAppWillEnterForegroundMessage obj)
        {
            // Unsubscribing first makes the handler act once per subscription.
            if (mAppWillEnterForegroundToken != null)
            {
                mMvxMessenger.Unsubscribe<NMAppWillEnterForegroundMessage>(mAppWillEnterForegroundToken);
                mAppWillEnterForegroundToken = null;
            }

            // The lock state is captured before Close so that the branch below uses the state as
            // it was when the message arrived.
            var isLocked = mAppLockService.IsLocked;

            Close(this);

            if (!mUserPreferencesService.IsAppSetupComplete)
            {
                return;
            }

            if (isLocked)
            {
                ShowViewModel<AppUnlockViewModel>();
            }
            else
            {
                mAppLockService.UnlockAndResetAppLockTimer();
            }
        }
    }
}
