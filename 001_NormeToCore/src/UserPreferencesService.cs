using System;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Data.Core.UserPreferences;

namespace NormeTo.Core
{
    public class UserPreferencesService : IUserPreferencesService
    {
        private readonly INMUserPreferencesService _userPreferencesStorageService;

        // User preferences keys
        private const string HasLoginTooManyAttemptsKey = "HasLoginTooManyAttemptsKey";
        private const string IsAppSetupCompleteKey = "IsAppSetupCompleteKey";
        private const string ShouldUseFingerprintForAppStartKey = "ShouldUseFingerprintForAppStartKey";
        private const string ShouldUseFingerprintForRemittancesKey = "ShouldUseFingerprintForRemittancesKey";
        private const string AppLockModeKey = "AppLockModeKey";
        private const string LastWebserviceResourcesUpdateDateKey = "LastWebserviceResourcesUpdateDateKey";
        private const string NewRemittanceInputModeKey = "NewRemittanceInputModeKey";
        private const string NewRemittanceSourceModelObjectIdKey = "NewRemittanceSourceModelObjectIdKey";
        private const string NewRemittanceRemitterAccountIdKey = "NewRemittanceRemitterAccountIdKey";
        private const string NewRemittanceAmountStringKey = "NewRemittanceAmountStringKey";
        private const string NewRemittanceRemitteeDisplayNameKey = "NewRemittanceRemitteeDisplayNameKey";
        private const string NewRemittanceRemitteeNameKey = "NewRemittanceRemitteeNameKey";
        private const string NewRemittanceRemitteeIbanKey = "NewRemittanceRemitteeIbanKey";
        private const string NewRemittanceIntendedUseKey = "NewRemittanceIntendedUseKey";
        private const string NewRemittanceDateOfOrderIso8601StringKey = "NewRemittanceDateOfOrderIso8601StringKey";
        private const string NewRemittanceInstantPaymentEnabledKey = "NewRemittanceInstantPaymentEnabledKey";
        private const string NewRemittanceStandingOrderEnabledKey = "NewRemittanceStandingOrderEnabledKey";
        private const string NewRemittanceStandingOrderTimeUnitKey = "NewRemittanceStandingOrderTimeUnitKey";
        private const string NewRemittanceStandingOrderCycleLengthKey = "NewRemittanceStandingOrderCycleLengthKey";
        private const string NewRemittanceLastExecutionIso8601StringKey = "NewRemittanceLastExecutionIso8601StringKey";
        private const string NewRemittanceExternalInputRemitteeNameKey = "NewRemittanceExternalInputRemitteeNameKey";
        private const string NewRemittanceExternalInputRemitteeIbanKey = "NewRemittanceExternalInputRemitteeIbanKey";
        private const string NewRemittanceExternalInputIsEldarelExtractionKey = "NewRemittanceExternalInputIsEldarelExtractionKey";
        private const string NewRemittanceExternalInputAmountKey = "NewRemittanceExternalInputAmountKey";
        private const string NewRemittanceExternalInputIntendedUseKey = "NewRemittanceExternalInputIntendedUseKey";
        private const string NewRemittanceTemplateNameKey = "NewRemittanceTemplateNameKey";
        private const string NewRemittanceRemitteeStyleKey = "NewRemittanceRemitteeStyleKey";
        private const string HasRemittanceDataFromExternalSourceViewKey = "HasRemittanceDataFromExternalSourceViewKey";
        private const string HasNewRemittanceDataKey = "HasNewRemittanceDataKey";
        private const string HasLeftApplicationOnNewRemittanceViewKey = "HasLeftApplicationOnNewRemittanceViewKey";
        private const string HasTanChallengeKey = "HasTanChallengeKey";
        private const string OpenTanChallengeDateKey = "OpenTanChallengeDateKey";
        private const string HasLeftApplicationOnTanChallengeKey = "HasLeftApplicationOnTanChallengeKey";
        private const string HasLeftApplicationOnAutomatedTaskTanChallengeKey = "HasLeftApplicationOnAutomatedTaskTanChallengeKey";
        private const string HasLeftApplicationOnP2RTanChallengeKey = "HasLeftApplicationOnP2RTanChallengeKey";
        private const string P2RTanChallengeBankContactsKey = "P2RTanChallengeBankContactsKey";
        private const string TypeOfOpenTanChallengeKey = "TypeOfOpenTanChallengeKey";
        private const string TanChallengeDataKey = "TanChallengeDataKey";
        private const string TelephoneBankingWarningShowedTimesKey = "TelephoneBankingWarningShowedTimesKey";

        // App setup constants
        private const bool DefaultIsAppSetupComplete = false;
        private const bool DefaultShouldUseFingerprintForAppStart = false;
        private const bool DefaultShouldUseFingerprintForRemittances = false;
        private const bool DefaultHasLoginTooManyAttempts = false;
        private const AppLockTimeType DefaultAppLockMode = AppLockTimeType.AfterOneMinute;
        private const NewRemittanceRemitteeStyle DefaultNewRemittanceRemitteeStyle = NewRemittanceRemitteeStyle.Unknown;

        public UserPreferencesService(INMUserPreferencesService userPreferencesStorageService)
        {
            _userPreferencesStorageService = userPreferencesStorageService;
        }

        #region IUserPreferencesService

        #region App Setup

        public bool IsAppSetupComplete
        {
            get
            {
                return _userPreferencesStorageService.GetBool(IsAppSetupCompleteKey, DefaultIsAppSetupComplete);
            }
            set
            {
                _userPreferencesStorageService.PutBool(IsAppSetupCompleteKey, value);
            }
        }

        public bool ShouldUseFingerprintForAppStart
        {
            get
            {
                return _userPreferencesStorageService.GetBool(ShouldUseFingerprintForAppStartKey, DefaultShouldUseFingerprintForAppStart);
            }
            set
            {
                _userPreferencesStorageService.PutBool(ShouldUseFingerprintForAppStartKey, value);
            }
        }

        public bool ShouldUseFingerprintForRemittances
        {
            get
            {
                return _userPreferencesStorageService.GetBool(ShouldUseFingerprintForRemittancesKey, DefaultShouldUseFingerprintForRemittances);
            }
            set
            {
                _userPreferencesStorageService.PutBool(ShouldUseFingerprintForRemittancesKey, value);
            }
        }

        public AppLockTimeType AppLockMode
        {
            get
            {
                return (AppLockTimeType)_userPreferencesStorageService.GetInt(AppLockModeKey, (int)DefaultAppLockMode);
            }
            set
            {
                _userPreferencesStorageService.PutInt(AppLockModeKey, (int)value);
            }
        }

        public bool IsAppUnlockCooldownRunning
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasLoginTooManyAttemptsKey, DefaultHasLoginTooManyAttempts);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasLoginTooManyAttemptsKey, value);
            }
        }

        #endregion

        #region Webservice Resources

        public DateTime? LastWebserviceResourcesUpdateDate
        {
            get
            {
                var lastWebserviceResourcesUpdateDateUnixTimestamp = _userPreferencesStorageService.GetInt(LastWebserviceResourcesUpdateDateKey, 0);

                if (lastWebserviceResourcesUpdateDateUnixTimestamp != 0)
                {
                    return DateTimeExtensionMethods.FromUnixTimeStampSeconds(lastWebserviceResourcesUpdateDateUnixTimestamp);
                }

                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    var lastWebserviceResourcesUpdateDateUnixTimestamp = value.Value.ToUnixTimeStampSeconds();
                    _userPreferencesStorageService.PutInt(LastWebserviceResourcesUpdateDateKey, lastWebserviceResourcesUpdateDateUnixTimestamp);
                }
                else
                {
                    _userPreferencesStorageService.Remove(LastWebserviceResourcesUpdateDateKey);
                }
            }
        }

        #endregion

        #region Remittance Input

        public bool HasNewRemittanceInputData
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasNewRemittanceDataKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasNewRemittanceDataKey, value);
            }
        }

        public bool HasLeftApplicationOnNewRemittanceView
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasLeftApplicationOnNewRemittanceViewKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasLeftApplicationOnNewRemittanceViewKey, value);
            }
        }

        #endregion

        #region TAN Challenge Input

        public bool HasTanChallenge
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasTanChallengeKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasTanChallengeKey, value);
            }
        }

        public bool IsOpenTanChallengeExpired
        {
            get
            {
                var openTanJobDateString = _userPreferencesStorageService.GetString(OpenTanChallengeDateKey);

                if (string.IsNullOrEmpty(openTanJobDateString))
                {
                    return true;
                }

                var currentDateTime = DateTime.Now.ToDateTimeInUtc(DateTimeKind.Utc);
                var tenMinutesAgoDateTime = currentDateTime.AddMinutes(-10);

                return tenMinutesAgoDateTime >= openTanJobDateString.ToDateTimeFromIso8601String();
            }
        }

        public bool HasLeftApplicationOnTanChallenge
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasLeftApplicationOnTanChallengeKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasLeftApplicationOnTanChallengeKey, value);
            }
        }

        public bool HasLeftApplicationOnAutomatedTaskTanChallenge
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasLeftApplicationOnAutomatedTaskTanChallengeKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasLeftApplicationOnAutomatedTaskTanChallengeKey, value);
            }
        }

        public bool HasLeftApplicationOnP2RTanChallenge
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasLeftApplicationOnP2RTanChallengeKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasLeftApplicationOnP2RTanChallengeKey, value);
            }
        }

        #endregion

        #region Remittance Input From External Source View

        public bool HasRemittanceDataFromExternalSource
        {
            get
            {
                return _userPreferencesStorageService.GetBool(HasRemittanceDataFromExternalSourceViewKey, false);
            }
            set
            {
                _userPreferencesStorageService.PutBool(HasRemittanceDataFromExternalSourceViewKey, value);
            }
        }

        public List<int> P2RTanChallengeBankContactIds
        {
            get
            {
                var value = _userPreferencesStorageService.GetString(P2RTanChallengeBankContactsKey);
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                return value.Split(',').Select(int.Parse).ToList();
            }
            set
            {
                if (value == null || value.Count == 0)
                {
                    _userPreferencesStorageService.PutString(P2RTanChallengeBankContactsKey, null);
                    return;
                }

                _userPreferencesStorageService.PutString(P2RTanChallengeBankContactsKey, string.Join(",", value.ToArray()));
            }
        }

        public TypeOfTanChallenge TypeOfOpenTanChallenge
        {
            get
            {
                return (TypeOfTanChallenge)_userPreferencesStorageService.GetInt(TypeOfOpenTanChallengeKey, 0);
            }
            set
            {
                _userPreferencesStorageService.PutInt(TypeOfOpenTanChallengeKey, (int)value);
            }
        }

        public void SaveRemittanceInputData(NewRemittanceViewModel.Input input)
        {
            _userPreferencesStorageService.PutInt(NewRemittanceInputModeKey, (int)input.InputMode);
            _userPreferencesStorageService.PutInt(NewRemittanceSourceModelObjectIdKey, input.SourceModelObjectId);
            _userPreferencesStorageService.PutInt(NewRemittanceRemitterAccountIdKey, input.RemitterAccountId);
            _userPreferencesStorageService.PutString(NewRemittanceAmountStringKey, input.AmountString);
            _userPreferencesStorageService.PutString(NewRemittanceRemitteeDisplayNameKey, input.RemitteeDisplayName);
            _userPreferencesStorageService.PutString(NewRemittanceRemitteeNameKey, input.RemitteeName);
            _userPreferencesStorageService.PutString(NewRemittanceRemitteeIbanKey, input.RemitteeIban);
            _userPreferencesStorageService.PutString(NewRemittanceIntendedUseKey, input.IntendedUse);
            _userPreferencesStorageService.PutString(NewRemittanceDateOfOrderIso8601StringKey, input.DateOfOrderIso8601String);
            _userPreferencesStorageService.PutBool(NewRemittanceInstantPaymentEnabledKey, input.IsInstantPaymentOptionEnabled);
            _userPreferencesStorageService.PutBool(NewRemittanceStandingOrderEnabledKey, input.AreStandingOrderOptionsEnabled);
            _userPreferencesStorageService.PutInt(NewRemittanceStandingOrderTimeUnitKey, (int)input.StandingOrderTimeUnit);
            _userPreferencesStorageService.PutInt(NewRemittanceStandingOrderCycleLengthKey, input.StandingOrderCycleLength);
            _userPreferencesStorageService.PutString(NewRemittanceLastExecutionIso8601StringKey, input.LastExecutionIso8601String);
            _userPreferencesStorageService.PutString(NewRemittanceTemplateNameKey, input.TemplateName);
            _userPreferencesStorageService.PutInt(NewRemittanceRemitteeStyleKey, (int)input.RemitteeStyle);
            HasNewRemittanceInputData = true;
        }

        public NewRemittanceViewModel.Input GetAndClearSavedRemittanceInputData()
        {
            if (HasNewRemittanceInputData)
            {
                var inputMode = _userPreferencesStorageService.GetInt(NewRemittanceInputModeKey, 0);
                var sourceModelObjectId = _userPreferencesStorageService.GetInt(NewRemittanceSourceModelObjectIdKey, 0);
                var remitterAccountId = _userPreferencesStorageService.GetInt(NewRemittanceRemitterAccountIdKey, 0);
                var amountString = _userPreferencesStorageService.GetString(NewRemittanceAmountStringKey);
                decimal amount;
                decimal.TryParse(amountString, out amount);
                var remitteeDisplayName = _userPreferencesStorageService.GetString(NewRemittanceRemitteeDisplayNameKey);
                var remitteeName = _userPreferencesStorageService.GetString(NewRemittanceRemitteeNameKey);
                var remitteeIban = _userPreferencesStorageService.GetString(NewRemittanceRemitteeIbanKey);
                var intendedUse = _userPreferencesStorageService.GetString(NewRemittanceIntendedUseKey);
                var dateOfOrderIso8601String = _userPreferencesStorageService.GetString(NewRemittanceDateOfOrderIso8601StringKey);
                var isInstantPaymentEnabled = _userPreferencesStorageService.GetBool(NewRemittanceInstantPaymentEnabledKey, false);
                var areStandingOrderOptionsEnabled = _userPreferencesStorageService.GetBool(NewRemittanceStandingOrderEnabledKey, false);
                var timeUnitValue = _userPreferencesStorageService.GetInt(NewRemittanceStandingOrderTimeUnitKey, 0);
                var cycleLength = _userPreferencesStorageService.GetInt(NewRemittanceStandingOrderCycleLengthKey, 0);
                StandingOrderCycle standingOrderCycle = null;
                if (cycleLength > 0)
                {
                    standingOrderCycle = new StandingOrderCycle((StandingOrderTimeUnit)timeUnitValue, cycleLength);
                }
                var lastExecutionIso8601String = _userPreferencesStorageService.GetString(NewRemittanceLastExecutionIso8601StringKey);
                var templateName = _userPreferencesStorageService.GetString(NewRemittanceTemplateNameKey);
                var remitteeStyle = (NewRemittanceRemitteeStyle)_userPreferencesStorageService.GetInt(NewRemittanceRemitteeStyleKey, 0);
                var result = new NewRemittanceViewModel.Input((NewRemittanceInputMode)inputMode, sourceModelObjectId, remitterAccountId, amount, remitteeDisplayName, remitteeName,
                                                              remitteeIban, intendedUse, dateOfOrderIso8601String.ToDateTimeFromIso8601String(), isInstantPaymentEnabled, areStandingOrderOptionsEnabled,
                                                              standingOrderCycle, lastExecutionIso8601String.ToDateTimeFromIso8601String(), templateName, remitteeStyle);
                HasNewRemittanceInputData = false;
                HasLeftApplicationOnNewRemittanceView = false;
                return result;
            }
            return new NewRemittanceViewModel.Input();
        }

        public void SaveTanChallengeData(string tanChallenge, TypeOfTanChallenge typeOfTanChallenge)
        {
            if (string.IsNullOrEmpty(tanChallenge))
            {
                return;
            }

            HasTanChallenge = true;
            TypeOfOpenTanChallenge = typeOfTanChallenge;

            _userPreferencesStorageService.PutString(TanChallengeDataKey, tanChallenge);
            _userPreferencesStorageService.PutString(OpenTanChallengeDateKey, DateTime.Now.ToIso8601StringInUtc());
        }

        public string GetAndClearSavedTanChallengeData()
        {
            if (HasTanChallenge)
            {
                HasTanChallenge = false;
                HasLeftApplicationOnTanChallenge = false;
                TypeOfOpenTanChallenge = TypeOfTanChallenge.None;

                return _userPreferencesStorageService.GetString(TanChallengeDataKey);
            }
            return null;
        }

        public void SaveRemittanceExternalInputData(NewRemittanceViewModel.ExternalInput input)
        {
            _userPreferencesStorageService.PutString(NewRemittanceExternalInputAmountKey, input.Amount.ToString());
            _userPreferencesStorageService.PutString(NewRemittanceExternalInputIntendedUseKey, input.IntendUse);
            _userPreferencesStorageService.PutString(NewRemittanceExternalInputRemitteeNameKey, input.RemitteeName);
            _userPreferencesStorageService.PutString(NewRemittanceExternalInputRemitteeIbanKey, input.RemitteeIban);
            _userPreferencesStorageService.PutBool(NewRemittanceExternalInputIsEldarelExtractionKey, input.IsEldarelExtraction);
            HasRemittanceDataFromExternalSource = true;
        }

        public NewRemittanceViewModel.ExternalInput GetAndClearSavedRemittanceExternalInputData()
        {
            if (HasRemittanceDataFromExternalSource)
            {
                var amountString = _userPreferencesStorageService.GetString(NewRemittanceExternalInputAmountKey);
                decimal amount;
                decimal.TryParse(amountString, out amount);

                var remitteeName = _userPreferencesStorageService.GetString(NewRemittanceExternalInputRemitteeNameKey);
                var intendUse = _userPreferencesStorageService.GetString(NewRemittanceExternalInputIntendedUseKey);
                var remitteeIban = _userPreferencesStorageService.GetString(NewRemittanceExternalInputRemitteeIbanKey);
                var isEldarelExtraction = _userPreferencesStorageService.GetBool(NewRemittanceExternalInputIsEldarelExtractionKey, false);

                var result = new NewRemittanceViewModel.ExternalInput
                {
                    Amount = amount,
                    RemitteeName = remitteeName,
                    IntendUse = intendUse,
                    IsEldarelExtraction = isEldarelExtraction,
                    RemitteeIban = remitteeIban
                };
                HasRemittanceDataFromExternalSource = false;
                return result;
            }

            return null;
        }
        #endregion

        public int TelephoneBankingWarningShowedTimes
        {
            get
            {
                return _userPreferencesStorageService.GetInt(TelephoneBankingWarningShowedTimesKey, 0);
            }
            set
            {
                _userPreferencesStorageService.PutInt(TelephoneBankingWarningShowedTimesKey, value);
            }
        }

        #region Reset

        public void ResetAllData()
        {
            IsAppSetupComplete = DefaultIsAppSetupComplete;
            ShouldUseFingerprintForAppStart = DefaultShouldUseFingerprintForAppStart;
            ShouldUseFingerprintForRemittances = DefaultShouldUseFingerprintForRemittances;
            AppLockMode = DefaultAppLockMode;

            HasNewRemittanceInputData = false;
            HasLeftApplicationOnNewRemittanceView = false;

            HasTanChallenge = false;
            HasLeftApplicationOnTanChallenge = false;

            HasRemittanceDataFromExternalSource = false;

            TypeOfOpenTanChallenge = TypeOfTanChallenge.None;
        }

        #endregion

        #endregion
    }
}
