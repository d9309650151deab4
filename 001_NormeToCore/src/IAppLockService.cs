/*
 * Exposes the lock state and controls the lock and inactivity timers.
 */
namespace NormeTo.Core
{
	public interface IAppLockService
	{
		bool IsLocked { get; }

		void Initialize();

		void UnlockAndResetAppLockTimer();

		void ResetInactivityTimer(bool decrementPauseCounter = false);

		void PauseInactivityTimer();
	}
}
