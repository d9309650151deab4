/*
 * Looks up bank metadata from the DDBAC backend, either by bank code or by a prefixed user-id
 * query, and turns the raw BACBankInfo into the app's BankInfo. It also checks whether an IBAN can
 * receive instant payments. Each backend call runs inside Task.Run on services obtained from
 * GetBacServices. Lookup failures are rethrown as UnexpectedBackendException. Instant-payment
 * failures are logged and count as false. Instant-payment answers are memoized per space-stripped
 * IBAN for the lifetime of this instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using DDBAC.Net;

using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class DDBACBankInfoBackendService : AbstractDDBACService, IBankInfoBackendService
    {
        #region - Fields -
        /// <summary>
        /// Maps a space-stripped IBAN to its last instant-payment answer, including false answers
        /// stored after a failed backend call.
        /// </summary>
        private readonly Dictionary<string, bool> instantPaymentInfoCache;
        #endregion

        #region - Constructors -
        public DDBACBankInfoBackendService(IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDataContainerService dataContainerService, ISecurityFunctionService securityFunctionService, IAppLockService appLockService)
            : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
        {
            this.instantPaymentInfoCache = new Dictionary<string, bool>();
        }
        #endregion

        #region - Instance-Methods -
        public async Task<BankInfo> GetBankInfoForBankWithBankCode(string bankCode)
        {
            // The raw result may be null here; the conversion below turns that into
            // InvalidBankCodeException.
            BACBankInfo bacBankInfo = await this.GetBacBankInfoForBankWithBankCode(bankCode).ConfigureAwait(false);

            return this.ConvertToBankInfo(bacBankInfo, bankCode);
        }

        public async Task<BACBankInfo> GetBacBankInfoForBankWithBankCode(string bankCode)
        {
            ArgAssertion.AssertArgumentIsNotNull(bankCode, "bankCode");

            await this.EnsureReachability();

            BACBankInfo bacBankInfo = null;

            try
            {
                // The lambda assigns the captured local, and awaiting Task.Run brings exceptions
                // from GetBacServices or the backend call into the catch below.
                await Task.Run(async () =>
                {
                    bacBankInfo = await (await this.GetBacServices()).ServiceNG.GetBankInfoAsync(bankCode);
                });
            }
            catch(Exception e)
            {
                throw new UnexpectedBackendException(string.Format("An unexpected exception was thrown while trying to retrieve bank-info for the bank-code '{0}'", bankCode), e);
            }

            // A null result is returned unchanged; only GetBankInfoForBankWithBankCode converts it
            // into an exception.
            return bacBankInfo;
        }

        public async Task<BankInfo> GetBankInfoForDravavanUserId(string dravavanUserId)
        {
            ArgAssertion.AssertArgumentIsValid(dravavanUserId, value => !string.IsNullOrEmpty(value), "dravavanUserId");

            await this.EnsureReachability();

            BACBankInfo bacBankInfo = null;

            try
            {
                await Task.Run(async () =>
                {
                    // The user id travels through the same GetBankInfoAsync endpoint as a bank
                    // code, marked by a prefix, e.g. "12345" becomes "@DRAVAVAN-USERID:12345".
                    string dravavanUserIdInput = string.Format("@DRAVAVAN-USERID:{0}", dravavanUserId);

                    bacBankInfo = await (await this.GetBacServices()).ServiceNG.GetBankInfoAsync(dravavanUserIdInput);
                });
            }
            catch(Exception e)
            {
                throw new UnexpectedBackendException(string.Format("An unexpected exception was thrown while trying to retrieve bank-info for the DRAVAVAN-UserId '{0}'", dravavanUserId), e);
            }

            // The unprefixed user id is passed so an invalid-code message names what the caller
            // supplied.
            return this.ConvertToBankInfo(bacBankInfo, dravavanUserId);
        }

        public async Task<bool> IsValidInstantPaymentRecipient(string iban)
        {
            if(string.IsNullOrEmpty(iban))
            {
                return false;
            }

            bool isValidInstantPaymentRecipient = false;

            // Only spaces are removed, e.g. "DE12 3456" becomes "DE123456", so differently spaced
            // inputs share one cache entry.
            iban = iban.Replace(" ", "");

            // An IBAN that fails validation returns false without a backend call and without being
            // cached.
            if(!BlzInfo.IsValidIBAN(iban))
            {
                return isValidInstantPaymentRecipient;
            }

            if(this.instantPaymentInfoCache.TryGetValue(iban, out isValidInstantPaymentRecipient))
            {
                return isValidInstantPaymentRecipient;
            }

            try
            {
                await Task.Run(async () =>
                {
                    isValidInstantPaymentRecipient = await (await this.GetBacServices()).ServiceNG.GetInstantPaymentInfoAsync(iban);
                });
            }
            catch(Exception e)
            {
                // The error is logged instead of thrown, so the result stays false.
                Mvx.TaggedError("ERROR", "An unexpected exception was thrown while trying to retrieve instant payment-info for the IBAN '" + iban + "'.", e);
            }

            // This also runs after a failure, so later calls for the same IBAN return the cached
            // false without retrying the backend.
            this.instantPaymentInfoCache[iban] = isValidInstantPaymentRecipient;

            return isValidInstantPaymentRecipient;
        }

        private BankInfo ConvertToBankInfo(BACBankInfo bacBankInfo, string bankCodeOrDravavanUserId)
        {
            List<SecurityMethod> securityMethods;
            string userIdName;
            string customerIdName;

            // The backend answers null for a code or user id it does not know.
            if(bacBankInfo == null)
            {
                throw new InvalidBankCodeException(string.Format("The bank-code/DRAVAVAN-UserId '{0}' is invalid", bankCodeOrDravavanUserId));
            }

            securityMethods = new List<SecurityMethod>();

            userIdName = string.Empty;
            customerIdName = string.Empty;

            // Both connections may be present, giving [RDH10KeyFile, Pin] in that order. With
            // neither, the list is empty and both id names stay empty strings.
            if(bacBankInfo.FinTSConnection != null)
            {
                securityMethods.Add(SecurityMethod.RDH10KeyFile);
            }

            if(bacBankInfo.PinTanConnection != null)
            {
                securityMethods.Add(SecurityMethod.Pin);

                // The user-id and customer-id labels come only from the PIN/TAN connection.
                userIdName = bacBankInfo.PinTanConnection.UserIDName;
                customerIdName = bacBankInfo.PinTanConnection.CustomerIDName;
            }

            return new BankInfo(bacBankInfo.BankCode, bacBankInfo.Bankname, bacBankInfo.BIC, securityMethods, userIdName, customerIdName);
        }
        #endregion
    }
}
