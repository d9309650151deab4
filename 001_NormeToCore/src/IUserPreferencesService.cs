/*
 * Persists app-wide user preferences and transient state. This covers setup and fingerprint flags,
 * app lock mode and cooldown, the last resource update date, and flags plus saved data for
 * resuming a new remittance or an open TAN challenge after the app was left. The GetAndClear
 * methods are named to read and clear saved data in one call.
 */
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
    public interface IUserPreferencesService
    {
        bool IsAppSetupComplete { get; set; }

        bool ShouldUseFingerprintForAppStart { get; set; }

        bool ShouldUseFingerprintForRemittances { get; set; }

        AppLockTimeType AppLockMode { get; set; }

        bool IsAppUnlockCooldownRunning { get; set; }

        DateTime? LastWebserviceResourcesUpdateDate { get; set; }

        bool HasNewRemittanceInputData { get; set; }

        bool HasLeftApplicationOnNewRemittanceView { get; set; }

        bool HasTanChallenge { get; set; }

        /// <summary>
        /// Has only a getter, unlike the other TAN challenge flags, so callers cannot set it.
        /// </summary>
        bool IsOpenTanChallengeExpired { get; }

        bool HasLeftApplicationOnTanChallenge { get; set; }

        bool HasLeftApplicationOnAutomatedTaskTanChallenge { get; set; }

        bool HasLeftApplicationOnP2RTanChallenge { get; set; }

        bool HasRemittanceDataFromExternalSource { get; set; }

        /// <summary>
        /// Ids of the bank contacts tied to a P2R TAN challenge, held as a settable list.
        /// </summary>
        List<int> P2RTanChallengeBankContactIds { get; set; }

        TypeOfTanChallenge TypeOfOpenTanChallenge { get; set; }

        void SaveRemittanceInputData(NewRemittanceViewModel.Input input);

        NewRemittanceViewModel.Input GetAndClearSavedRemittanceInputData();

        /// <summary>
        /// Takes the challenge string with its type. GetAndClearSavedTanChallengeData returns only
        /// the string, and the type has its own property, TypeOfOpenTanChallenge.
        /// </summary>
        void SaveTanChallengeData(string tanChallenge, TypeOfTanChallenge typeOfTanChallenge);

        string GetAndClearSavedTanChallengeData();

        void SaveRemittanceExternalInputData(NewRemittanceViewModel.ExternalInput input);

        NewRemittanceViewModel.ExternalInput GetAndClearSavedRemittanceExternalInputData();

        /// <summary>
        /// TelephoneBankingConstants.MaximumNumberOfTimesWarningShouldBeShown, 5, is the documented
        /// limit for this count.
        /// </summary>
        int TelephoneBankingWarningShowedTimes { get; set; }

        void ResetAllData();
    }
}
