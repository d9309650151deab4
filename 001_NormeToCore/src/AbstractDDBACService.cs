/*
 * Shared base for services that run banking operations through the DDBAC library. GetBacServices
 * hands out a cached BACServices client for the configured backend URL and replaces it when that
 * URL changes. Each ExecuteOperation call loads the BAC contact, builds its security object,
 * selects the TAN method and runs the caller's operation on the thread pool. Afterwards it writes
 * the contact back and restarts the inactivity timer, whether or not the operation succeeded. For
 * two-step TAN orders, SaveOrderDataForSecondStep stores the contacts and the message under a
 * fresh token, and ContinueTanChallenge restores them by that token to finish the transaction.
 * HandleFailureThrowingException turns a failed result into the matching exception.
 */
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public abstract class AbstractDDBACService
    {
        /// <summary>
        /// Tag under which LogBACTicketEvent writes every BACTicket trace line through
        /// Mvx.TaggedTrace.
        /// </summary>
        protected const string MvxTraceTagBAC = "BACTICKET";

        protected readonly IConfigurationService _configurationService;
        protected readonly IDDBACContactProcessService _ddbacContactProcessService;
        protected readonly IDDBACSecurityService _ddbacSecurityService;
        protected readonly IReachabilityService _reachabilityService;
        protected readonly ISettingsDataService _settingsDataService;
        protected readonly IDDBACDialogService _ddbacDialogService;
        protected readonly IDataContainerService _dataContainerService;
        protected readonly ISecurityFunctionService _securityFunctionService;
        protected readonly IAppLockService _appLockService;
        /// <summary>
        /// Created once in the constructor, shared by every operation of this instance, and cleared
        /// at the start of each ExecuteOperation call.
        /// </summary>
        protected readonly BACTicket _bacTicket;

        /// <summary>
        /// Appended to a second-step token to form the storage key of the saved BACMessage, so the
        /// three records of one token never collide.
        /// </summary>
        const string _bacMessageGuidSuffix = "BACMessage";
        const string _bacContactGuidSuffix = "BACContact";
        const string _bankContactGuidSuffix = "BankContact";

        /// <summary>
        /// Cached backend client, built on first use and rebuilt by GetBacServices whenever the
        /// resolved URL differs from the cached client's Url.
        /// </summary>
        DDBAC.Net.Services.BACServices _bacServices;

        public AbstractDDBACService(IConfigurationService configurationService, 
            IDDBACContactProcessService ddbacContactProcessService, 
            IDDBACSecurityService ddbacSecurityService,
            IReachabilityService reachabilityService,
            ISettingsDataService settingsDataService,
            IDDBACDialogService ddbacDialogService,
            IDataContainerService dataContainerService,
            ISecurityFunctionService securityFunctionService,
            IAppLockService appLockService)
        {
            _configurationService = configurationService;
            _ddbacContactProcessService = ddbacContactProcessService;
            this._ddbacSecurityService = ddbacSecurityService;
            _reachabilityService = reachabilityService;
            _settingsDataService = settingsDataService;
            _ddbacDialogService = ddbacDialogService;
            _dataContainerService = dataContainerService;
            _securityFunctionService = securityFunctionService;
            _appLockService = appLockService;

            // Start with no client so the first GetBacServices call creates one for the URL in the
            // current settings.
            _bacServices = null;
            _bacTicket = CreateBACTicket();
        }

        protected async Task<DDBAC.Net.Services.BACServices> GetBacServices()
        {

            // The URL is read from settings on every call, so a backend change in settings takes
            // effect on the next request without recreating this service.
            var settings = await _settingsDataService.GetOrCreateSettings().ConfigureAwait(false);

            // May rewrite and persist the settings first. Example: a stored URL missing from the
            // configured backend list is replaced by the default before the cache check.
            var url = await SetupBacServicesUrl(settings).ConfigureAwait(false);

            //change of the backend url -> recreate backend services
            if (_bacServices == null || _bacServices.Url != url)
            {
                _bacServices = new BACServices(url);
            }

            return _bacServices;
        }

        /// <summary>
        /// There's no "online"-check for the backend-services.
        /// This method however does at least check for internet-reachability.
        /// </summary>
        protected async Task EnsureReachability()
        {
            await _reachabilityService.EnsureReachability();
        }

        /// <summary>
        /// Creates the BACSecurity for the given request
        /// </summary>
        /// <returns>The BAC security.</returns>
        /// <param name="credentials">Credentials.</param>
        protected async Task<IBACSecurity> CreateBACSecurity(Credentials credentials, BACContact bacBankContact)
        {
            try
            {
                // The catch clauses below are ordered from specific to general, so each exception
                // type is handled by its own clause before the final Exception clause.
                return await _ddbacSecurityService.CreateBACSecurity(bacBankContact, credentials).ConfigureAwait(false);
            }
            catch (UnexpectedDatabaseException udbex)
            {
                // Local database failures are rewrapped with the bank contact id. The message
                // reads credentials.BankContact.Id, so it assumes a bank contact is present.
                throw new UnexpectedBackendException($"Failed to retrieve security-information for the bank-contact with id '{credentials.BankContact.Id}'. This is a problem with the local database.", udbex);
            }
            catch (InvalidPassphraseException ipex)
            {
                // Passphrase errors are caught ahead of the general clause so they reach the
                // caller as InvalidPassphraseException rather than being wrapped as backend
                // errors.
                throw ipex;
            }
            catch (Exception ex)
            {
                throw new UnexpectedBackendException("An unexpected, unknown exception has been thrown", ex);
            }
        }

        protected async Task ExecuteOperation(Credentials credentials, Action<BACContact, IBACSecurity, BACSecurityFunction> operation, bool saveBACContactOnError = true)
        {
            // Clear trace state from any earlier operation before this one starts.
            _bacTicket.Clear();
            BACContact bacContact = null;
            IBACSecurity bacSecurity = null;
            BACSecurityFunction bacSecurityFunction = null;
            // Becomes true only once the operation has returned, and decides together with
            // saveBACContactOnError whether the contact update in the finally block is told to
            // save.
            bool bacChanged = false;

            try
            {
                // The inactivity timer is paused for the whole operation, and the finally block
                // restarts it on every exit path.
                _appLockService.PauseInactivityTimer();
                // The caller's saveBACContactOnError flag is forwarded as the third argument. The
                // fourth is false here, whereas the other overload forwards waitForLock.
                bacContact = await _ddbacContactProcessService.GetBACContact(credentials.BankContact, false, saveBACContactOnError, false).ConfigureAwait(false);
                bacSecurity = await CreateBACSecurity(credentials, bacContact).ConfigureAwait(false);
                bacSecurityFunction = SetTANMethodForBACContact(credentials.BankContact, bacContact);
                // A TAN method is only checked against the blocking rule when one was selected and
                // the bank contact has a non-empty bank code. Otherwise the operation runs without
                // the check.
                if (bacSecurityFunction != null
                    && !string.IsNullOrEmpty(credentials.BankContact?.BankCode)
                    && _securityFunctionService.ShouldBlockSecurityFunction(credentials.BankContact.BankCode, bacSecurityFunction))
                    throw new InvalidTanMethodException(NMResources.GetString("alert_message_invalid_tan_method"));

                // The synchronous operation runs on a thread-pool thread, and the await returns
                // once it has finished or thrown.
                await Task.Run(() => operation(bacContact, bacSecurity, bacSecurityFunction));
                bacChanged = true;
            }
            catch (AggregateException aggEx)
            {
                aggEx.Handle((ex) => { throw ex; });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (bacContact != null)
                    await _ddbacContactProcessService.UpdateBACContact(bacContact, credentials.BankContact, bacChanged || saveBACContactOnError);

                _appLockService.ResetInactivityTimer(true);
            }
        }

        /// <summary>
        /// Executes the base BAC-operation with the app's logic (locking, ...)
        /// </summary>
        /// <param name="credentials">Credentials.</param>
        /// <param name="operation">Operation.</param>
        protected async Task ExecuteOperation(Credentials credentials, Func<BACContact, IBACSecurity, BACSecurityFunction, Task> operation, bool waitForLock = false)
        {
            _bacTicket.Clear();
            BACContact bacContact = null;
            IBACSecurity bacSecurity = null;
            BACSecurityFunction bacSecurityFunction = null;

            try
            {
                _appLockService.PauseInactivityTimer();
                // waitForLock is forwarded as the fourth argument, and the third is always true in
                // this overload.
                bacContact = await _ddbacContactProcessService.GetBACContact(credentials.BankContact, false, true, waitForLock).ConfigureAwait(false);
                bacSecurity = await CreateBACSecurity(credentials, bacContact).ConfigureAwait(false);
                bacSecurityFunction = SetTANMethodForBACContact(credentials.BankContact, bacContact);
                if (bacSecurityFunction != null
                    && !string.IsNullOrEmpty(credentials.BankContact?.BankCode)
                    && _securityFunctionService.ShouldBlockSecurityFunction(credentials.BankContact.BankCode, bacSecurityFunction))
                    throw new InvalidTanMethodException(NMResources.GetString("alert_message_invalid_tan_method"));

                // Task.Run with a Task-returning delegate unwraps it, so the await waits until the
                // operation's own task has completed.
                await Task.Run(() => operation(bacContact, bacSecurity, bacSecurityFunction));
            }
            catch (AggregateException aggEx)
            {
                aggEx.Handle((ex) => { throw ex; });
            }
            catch (ChallengeResponseSuspendedException)
            {
                //no ordinary exception, it's expected
                throw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (bacContact != null)
                    await _ddbacContactProcessService.UpdateBACContact(bacContact, credentials.BankContact, true);

                _appLockService.ResetInactivityTimer(true);
            }

        }

        /// <summary>
        /// Determines if the status-code of the given message indicates a desync with the bank
        /// </summary>
        /// <returns><c>true</c> if this instance do status codes indicate desync dravavan rdh bank contact the specified bacMessage; otherwise, <c>false</c>.</returns>
        /// <param name="credentials">Credentials.</param>
        /// <param name="bacMessage">Bac message.</param>
        /// <param name="bacSecurity">Bac security.</param>
        protected bool DoStatusCodesIndicateDesyncDravavanRdhBankContact(Credentials credentials, BACMessage bacMessage, IBACSecurity bacSecurity)
        {
            // True only when every argument is non-null and the security is keyfile-based. With
            // PIN-style security, or when credentials are omitted as in ContinueTanChallenge, it
            // is false.
            return credentials != null
                   && credentials.BankContact != null
                   && bacMessage != null
                   && bacSecurity != null
                   && bacSecurity is IBACSecurityKeyfile
                   && (bacMessage.HasUnderlyingStatusCode(StatusCodes.BACServices9390SignatureVerificationFailed)
                       || bacMessage.HasUnderlyingStatusCode(StatusCodes.BACServices9380InvalidServerSignature)
                       || bacMessage.HasUnderlyingStatusCode(StatusCodes.BACPPError9340AuthenticationSignatureNotProb)
                       || bacMessage.ResultDisplayStringProbablyReportsSignatureError()
                       || bacMessage.ResultDisplayStringProbablyReportsCustomerIdError());
        }

        /// <summary>
        /// Handles the failure of a bac-operation by throwing the suitable exception
        /// </summary>
        /// <param name="bacMessage">Bac message.</param>
        /// <param name="transactionBase">Transaction base.</param>
        /// <param name="credentials">Credentials.</param>
        protected void HandleFailureThrowingException(BACMessage bacMessage, BACTransactionBase transactionBase = null, BACContact bacBankContact = null, IBACSecurity bacSecurity = null, Credentials credentials = null)
        {
            // Without a message, a transaction's CustomerErrorText is preferred. If that is null,
            // ErrorMessage is used instead, and with neither object a generic backend exception is
            // thrown.
            if (bacMessage == null)
            {
                if (transactionBase == null)
                    throw new UnexpectedBackendException("Failed to execute order for unknown reason.");

                throw new BackendErrorException(transactionBase.CustomerErrorText != null ?
                                                transactionBase.CustomerErrorText :
                                                transactionBase.ErrorMessage, true);
            }

            // Errors become RdhBankContactOutOfSyncException when the keyfile desync check
            // matches, and BackendErrorException otherwise.
            if (bacMessage.ResultSeverity == BACMessageStatus.Error)
            {
                if (DoStatusCodesIndicateDesyncDravavanRdhBankContact(credentials, bacMessage, bacSecurity))
                    throw new RdhBankContactOutOfSyncException(bacMessage.ResultDisplayString, true);

                throw new BackendErrorException(bacMessage.ResultDisplayString, true);
            }

            if (bacMessage.ResultSeverity == BACMessageStatus.Warning)
                throw new BackendWarningException(bacMessage.ResultDisplayString, true);

            // Any other severity reaches this point. Example: an empty display string with
            // ResultCode 9050 gives the "error-message was empty. Code 9050" text.
            var errorText = string.IsNullOrEmpty(bacMessage.ResultDisplayString) ?
                                                                      string.Format("Failed to execute second step of order, the error-message was empty. Code {0}", bacMessage.ResultCode) : bacMessage.ResultDisplayString;

            throw new UnexpectedBackendException(errorText);
        }

        /// <summary>
        /// Sets the type/security-function of tan-method for BACContact
        /// </summary>
        /// <returns>The selected security function, or <c>null</c> if none could be set.</returns>
        /// <param name="bankContact">Bank contact.</param>
        /// <param name="bacContact">Bac contact.</param>
        protected BACSecurityFunction SetTANMethodForBACContact(BankContact bankContact, BACContact bacContact)
        {
            // Returns null when either contact is missing, the security method is not a PIN
            // method, no TAN method is selected, or no matching function exists among the BAC
            // contact's security functions.
            if (bankContact == null || bacContact == null)
                return null;

            if (bankContact.Characteristics.SecurityMethod.IsPinSecurityMethod() && bankContact.SelectedTANMethod != null)
            {
                var bacSecurityFunction = BACSecurityFunctionExtensionMethods.FromTANMethod(bacContact.GetSecurityFunctions(), bankContact.SelectedTANMethod);
                if (bacSecurityFunction != null)
                {
                    // Selecting the matching function on the BAC contact makes it the method used
                    // by the following operation, and the same object is returned for the blocking
                    // check.
                    bacSecurityFunction.Select();
                    return bacSecurityFunction;
                }
            }


            return null;
        }

        /// <summary>
        /// Handles the tan challenge-flow.
        /// </summary>
        /// <returns>The tan challenge.</returns>
        /// <param name="bankContact">Bank contact.</param>
        /// <param name="bacContact">Bac contact.</param>
        /// <param name="bacMessage">Bac message.</param>
        /// <param name="bacTanMethod">Bac tan method.</param>
        protected TanChallenge HandleTANChallenge(BankContact bankContact, BACContact bacContact, BACMessage bacMessage, BACSecurityFunction bacTanMethod, string challengeToken)
        {
            // Plain-text challenge is the default. Photo data takes precedence over optical
            // parameters when a message carries both.
            TanChallenge.ChallengeType challengeType = TanChallenge.ChallengeType.DescriptionOnly;
            string description = bacMessage.ChallengeResponseData.Challenge;
            object data = null;


            if (bacMessage.ChallengeResponseData.PhotoTan != null)
            {
                data = bacMessage.ChallengeResponseData.PhotoTan.PhotoData;
                challengeType = TanChallenge.ChallengeType.PhotoTAN;

            }
            else if (bacMessage.ChallengeResponseData.OpticalTanParameterData != null)
            {
                data = bacMessage.ChallengeResponseData.OpticalTanParameterData;
                challengeType = TanChallenge.ChallengeType.SmartTANOptic;
            }

            // 0 when there is no TAN method or it has no two-step procedure. Otherwise the
            // procedure's TANLength is passed to the challenge.
            var tanLength = bacTanMethod != null && bacTanMethod.TwoStepProcedure != null ? bacTanMethod.TwoStepProcedure.TANLength : 0;

            return new TanChallenge(challengeType,
                                    description,
                                    data,
                                    challengeToken,
                                    tanLength);
        }

        /// <summary>
        /// Continues the tan challenge.
        /// </summary>
        /// <returns>The tan challenge.</returns>
        /// <param name="challengeWithResponse">Challenge with response.</param>
        public async Task<BACMessage> ContinueTanChallenge(TanChallenge challengeWithResponse)
        {
            // The token is the one returned by SaveOrderDataForSecondStep and carried through the
            // TanChallenge built by HandleTANChallenge.
            var bankContact = RestoreBankContact(challengeWithResponse.Token);
            var bacContact = RestoreBacContact(challengeWithResponse.Token);
            var bacMessage = RestoreBACMessage(challengeWithResponse.Token);

            // Nothing stored under the token at all is reported as
            // AppTerminatedDuringTanChallengeException, whereas a partial set is treated as an
            // unexpected backend failure.
            if (bankContact == null && bacContact == null && bacMessage == null)
                throw new AppTerminatedDuringTanChallengeException();

            if (bankContact == null || bacContact == null || bacMessage == null)
                throw new UnexpectedBackendException("Failed to restore the BankContact, BACContact or BACMessage to continue the tan challenge with the challenge-response");

            // The returned value is discarded. The restored BAC contact is the one used for the
            // finish call and the later update.
            await _ddbacContactProcessService.GetBACContact(bankContact, false, true, false).ConfigureAwait(false);

            bool finished = false;

            try
            {
                await Task.Run(() =>
                               {
                                   // The out argument replaces bacMessage with the result of the
                                   // second step. The response is cast with as, so a response of
                                   // another type arrives as null.
                                   finished = _ddbacDialogService.FinishTwoStepTransaction(bankContact.Id.Value, bacMessage, challengeWithResponse.Response as BACSecureString, out bacMessage);
                               }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any failure of the second step, whatever its type, is rewrapped with its message
                // included.
                throw new UnexpectedBackendException($"Failed to execute second step (tan challenge): {ex.Message}", ex);
            }
            finally
            {
                // The restored contact is written back even when the second step threw.
                await _ddbacContactProcessService.UpdateBACContact(bacContact, bankContact, true).ConfigureAwait(false);
            }

            if (!finished)
            {
                // Called with only the message, so errors map to BackendErrorException, never the
                // keyfile desync exception. Because it always throws, the return below is reached
                // only when finished is true.
                HandleFailureThrowingException(bacMessage);
            }

            return bacMessage;
        }


        /// <summary>
        /// To continue a tan-challenge later (e.g. by another bsp.Handy) we need to
        /// save all the data we created before the challenge created the order-data
        /// </summary>
        /// <returns>The order data for second step.</returns>
        /// <param name="bankContact">Bank contact.</param>
        /// <param name="bacContact">Bac contact.</param>
        /// <param name="resultMessage">Result message.</param>
        protected string SaveOrderDataForSecondStep(BankContact bankContact, BACContact bacContact, BACMessage resultMessage)
        {
            // A new GUID per call keeps the records of concurrent challenges apart. Example: token
            // t is stored under "t-BankContact", "t-BACContact" and "t-BACMessage".
            var token = Guid.NewGuid().ToString();

            _dataContainerService.SaveData(GetBankContactSecondStepTanDataKey(token), bankContact);
            _dataContainerService.SaveData(GetBACContactSecondStepTanDataKey(token), bacContact);
            _dataContainerService.SaveData(GetBACMessageSecondStepTanDataKey(token), resultMessage);

            return token;
        }

        BACTicket CreateBACTicket()
        {
            var bacTicket = new BACTicket();
            // Only level and message are logged. The third trace argument is ignored.
            bacTicket.OnTrace += (level, message, obj) =>
            {
                LogBACTicketEvent(level, message);
            };
            return bacTicket;
        }

        void LogBACTicketEvent(BACMonitorTraceLevel level, string message)
        {
            Mvx.TaggedTrace(MvxTraceTagBAC, "Level {0}: {1}", level, message);
        }

        #region Database-Guids
        /// <summary>
        /// Keys are the token, a hyphen and a fixed suffix, and the three save and restore pairs
        /// must use the same helper to find each other's data.
        /// </summary>
        string GetBankContactSecondStepTanDataKey(string token)
        {
            return string.Format("{0}-{1}", token, _bankContactGuidSuffix);
        }

        string GetBACContactSecondStepTanDataKey(string token)
        {
            return string.Format("{0}-{1}", token, _bacContactGuidSuffix);
        }

        string GetBACMessageSecondStepTanDataKey(string token)
        {
            return string.Format("{0}-{1}", token, _bacMessageGuidSuffix);
        }
        #endregion Database-Guids

        protected BankContact RestoreBankContact(string token)
        {
            BankContact result = null;

            // Returns null when no entry exists for the key. The second argument of TryGetData is
            // always true in all three restore methods.
            if (_dataContainerService.TryGetData<BankContact>(GetBankContactSecondStepTanDataKey(token), true, out result))
            {
                return result;
            }

            return null;
        }

        protected BACContact RestoreBacContact(string token)
        {
            BACContact result = null;

            if (_dataContainerService.TryGetData<BACContact>(GetBACContactSecondStepTanDataKey(token), true, out result))
            {
                return result;
            }


            return null;
        }

        protected BACMessage RestoreBACMessage(string token)
        {
            BACMessage result = null;

            if (_dataContainerService.TryGetData<BACMessage>(GetBACMessageSecondStepTanDataKey(token), true, out result))
            {
                return result;
            }

            return null;
        }

        async Task<string> SetupBacServicesUrl(Settings settings)
        {
            var url = settings.DDBACServiceUrl;

            // The configured backend list is copied with ToList before the membership test.
            var upgradedListOfBackends = _configurationService.BackendUrls.ToList();

            // Fall back to the default url if the stored one is not a known backend
            if (!upgradedListOfBackends.Contains(url))
            {
                url = _configurationService.DefaultBackendUrl;
                settings.DDBACServiceUrl = url;
                await _settingsDataService.InsertOrReplace(settings);
            }

            return url;
        }
    }
}
