/*
 * Runs cash-slip, cash payment, cash payout and cash-branch requests for a bank contact recognized
 * as Dravavan, and every request takes the same path. The base class's ExecuteOperation passes
 * contact, security and security function into a lambda. The lambda picks an account, has the
 * XKOLB service build an order segment, wraps it in a BACTransactionBase and sends it through the
 * dialog service. The response transactions then go back to the XKOLB service for parsing. Results
 * are written from inside each lambda to a local variable, which is returned after
 * ExecuteOperation completes.
 */
using DDBAC.Net;
using DDBAC.Net.FinTS;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using QuasaDex.Misc.Core;
using NormeTo.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// The only fields here are read-only service references, so calls share no mutable state
    /// defined in this class.
    /// </summary>
    public class DDBACDravavanCashBackendService : AbstractDDBACService, ICashBackendService
    {
        /// <summary>
        /// Builds every order segment and parses every response in this class.
        /// </summary>
        readonly IDDBACXKOLBService _ddbacXkolbService = null;
        readonly IDDBACFinTSService _ddbacFinTSService = null;
        /// <summary>
        /// Read only by GetAccountForBank, to find the locally stored characteristics of a
        /// contact's accounts.
        /// </summary>
        readonly IAccountDataService _accountDataService;
        readonly IAccountViewConfigDataService _accountViewConfig;
        /// <summary>
        /// Used only by GetCashBranches, to publish progress messages.
        /// </summary>
        readonly IMvxMessenger _messenger;

        /// <summary>
        /// Nine of the services are forwarded to AbstractDDBACService; the XKOLB, FinTS, account
        /// data, account view config and messenger services are kept here.
        /// </summary>
        public DDBACDravavanCashBackendService(IConfigurationService configurationService, IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService, IReachabilityService reachabilityService, ISettingsDataService settingsDataService, IDDBACDialogService ddbacDialogService, IDDBACXKOLBService ddbacXkolbService, IDataContainerService dataContainerService, IDDBACFinTSService ddbacFinTSService, IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService, IMvxMessenger messenger, ISecurityFunctionService securityFunctionService, IAppLockService appLockService)
            : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
        {
            _ddbacXkolbService = ddbacXkolbService;
            _ddbacFinTSService = ddbacFinTSService;
            _accountDataService = accountDataService;
            _accountViewConfig = accountViewConfigDataService;
            _messenger = messenger;
        }

        /// <summary>
        /// createdFromDate and latestCreatedSlipsCount go unchanged to the order builder. For a
        /// non-Dravavan contact, or when no cash-capable account exists, the method returns an
        /// empty list instead of throwing.
        /// </summary>
        public async Task<IList<CashSlip>> GetCashSlips(Credentials credentials, DateTime? createdFromDate, int? latestCreatedSlipsCount, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            IList<CashSlip> slips = new List<CashSlip>();

            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                await ExecuteOperation(credentials, async (BACContact contact, IBACSecurity security, BACSecurityFunction securityFunction) =>
                {
                    BACAccount account = null;
                    BACTransactionBase transaction = null;

                    // Picks the first contact account whose stored local record is marked usable
                    // for cash payment; see GetAccountForBank.
                    account = await GetAccountForBank(credentials.BankContact.Id.Value, contact);

                    // Returning here leaves slips as the empty list created above, so the caller
                    // cannot tell this case from a bank answer with no slips.
                    if (account == null)
                        return;

                    // Create and send the order
                    BACSegment getCashSlipsListOrder = await _ddbacXkolbService.CreateXKOLBGetCashSlipsListOrder(createdFromDate, latestCreatedSlipsCount);

                    transaction = new BACTransactionBase(getCashSlipsListOrder, account);

                    // challengeResponseCallback is handed on to the dialog service unchanged,
                    // together with the contact's CustomerID and display string.
                    DDBACResultAndMessage result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

                    if (result.WasLastTransactionSuccessful == false)
                        HandleFailureThrowingException(result.BACMessage, transaction, contact, security, credentials);

                    // All response transactions are passed to the parser, not just the first, and
                    // the parsed list replaces the empty default.
                    slips = await _ddbacXkolbService.GetCashSlips(credentials.BankContact, result.BACMessage.Transactions);
                }, true).ConfigureAwait(false);
            }

            // slips is assigned inside the lambda, so it holds parsed data only when
            // ExecuteOperation has run the lambda to its end.
            return slips;
        }

        /// <summary>
        /// Fetches a single slip by slipId. Unlike GetCashSlips, a missing cash-capable account
        /// throws NoSuitableAccountException and a non-Dravavan contact throws
        /// UnexpectedBackendException.
        /// </summary>
        public async Task<CashSlip> GetCashSlipDetails(Credentials credentials, string slipId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                CashSlip result = null;
                await ExecuteOperation(credentials, async (BACContact contact, IBACSecurity security, BACSecurityFunction securityFunction) =>
                {
                    BACAccount account = null;

                    BACTransactionBase transaction = null;

                    account = await GetAccountForBank(credentials.BankContact.Id.Value, contact);

                    if (account == null)
                        throw new NoSuitableAccountException("Failed to execute XKOLB: No valid account found.");

                    // Create and send the order
                    BACSegment getCashSlipDetailsOrder = await _ddbacXkolbService.CreateXKOLBGetCashSlipDetailsOrder(slipId);

                    transaction = new BACTransactionBase(getCashSlipDetailsOrder, account);

                    DDBACResultAndMessage resultAndMessage = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

                    if (resultAndMessage.WasLastTransactionSuccessful == false)
                        HandleFailureThrowingException(resultAndMessage.BACMessage, transaction, contact, security, credentials);

                    // Only the first transaction in the response is parsed into the returned slip.
                    result = await _ddbacXkolbService.GetCashSlipDetails(credentials.BankContact, resultAndMessage.BACMessage.Transactions[0]);
                }, false).ConfigureAwait(false);

                return result;
            }

            throw new UnexpectedBackendException("Failed to get cash slip details: Contact is not an DRAVAVAN contact.");
        }

        /// <summary>
        /// Creates a cash payout from the account whose IBAN equals iban. It returns (slip, null)
        /// when the bank carries out the order at once and (null, challenge) when a TAN is
        /// expected. For a non-Dravavan contact both items are null.
        /// </summary>
        public async Task<Tuple<CashSlip, TanChallenge>> CreatePayout(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            CashSlip slip = null;
            TanChallenge returned_challenge = null;

            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                await ExecuteOperation(credentials, async (contact, security, securityFunction) =>
                {
                    BACAccount account = null;

                    BACTransactionBase transaction = null;

                    // The account is chosen by exact IBAN match, not by the cash-payment flag that
                    // GetAccountForBank checks.
                    account = GetXkolbAccount(contact, iban);

                    if (account == null)
                        throw new NoSuitableAccountException("Failed to execute XKOLT: No account found that has XKOLT in UPD for iban '" + iban + "'.");

                    // Create and send the order
                    BACSegment createPayoutOrder = await _ddbacXkolbService.CreateXKOLTCreateCashPayoutOrder(iban, amount, currency);

                    transaction = new BACTransactionBase(createPayoutOrder, account);

                    DDBACResultAndMessage result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

                    // The TAN check runs before the success check, so a response waiting for a TAN
                    // yields a challenge and never reaches HandleFailureThrowingException. The
                    // null test on BACMessage guards the EvaluationResult access.
                    if (result.BACMessage != null && result.BACMessage.EvaluationResult.IsTanExpected())
                    {
                        string orderData = SaveOrderDataForSecondStep(credentials.BankContact, contact, result.BACMessage);
                        returned_challenge = HandleTANChallenge(credentials.BankContact, contact, result.BACMessage, securityFunction, orderData);
                    }
                    else if (result.WasLastTransactionSuccessful)
                    {
                        slip = await _ddbacXkolbService.GetCashSlipDetails(credentials.BankContact, result.BACMessage.Transactions[0]);

                        // If the parsed slip carries no IBAN, the requested one is filled in, so a
                        // successful payout never returns a slip without an IBAN.
                        if (string.IsNullOrEmpty(slip.Iban))
                            slip.Iban = iban;
                    }
                    else
                        HandleFailureThrowingException(result.BACMessage, transaction, contact, security, credentials);
                }, false).ConfigureAwait(false);
            }

            // A new tuple is built on every path that does not throw. When neither the TAN branch
            // nor the success branch assigned anything, both items are null.
            return new Tuple<CashSlip, TanChallenge>(slip, returned_challenge);
        }

        /// <summary>
        /// Creates a cash payment slip for the account matching iban. Unlike CreatePayout, it has
        /// no TAN branch, and a missing account makes it return null instead of throwing.
        /// </summary>
        public async Task<CashSlip> CreatePayment(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            CashSlip slip = null;

            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                await ExecuteOperation(credentials, async (contact, security, securityFunction) =>
                {
                    BACAccount account = null;

                    BACTransactionBase transaction = null;

                    account = GetXkolbAccount(contact, iban);

                    // slip stays null, and that null is what the method returns.
                    if (account == null)
                        return;

                    // Create and send the order
                    BACSegment createPaymentOrder = await _ddbacXkolbService.CreateXKOLBCreateCashPaymentOrder(iban, amount, currency);

                    transaction = new BACTransactionBase(createPaymentOrder, account);

                    DDBACResultAndMessage result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

                    if (result.WasLastTransactionSuccessful == false)
                        HandleFailureThrowingException(result.BACMessage, transaction, contact, security, credentials);

                    // As in GetCashSlipDetails, only the first response transaction is parsed.
                    slip = await _ddbacXkolbService.GetCashSlipDetails(credentials.BankContact, result.BACMessage.Transactions[0]);

                    if (string.IsNullOrEmpty(slip.Iban))
                        slip.Iban = iban;

                }, false).ConfigureAwait(false);

                return slip;
            }

            // Reached only for contacts not recognized as Dravavan.
            throw new UnexpectedBackendException("Failed to create (payment) cash slip: Contact is not an DRAVAVAN contact.");
        }
        /// <summary>
        /// Requests cash branches inside a rectangle given by its top-left and bottom-right
        /// latitude/longitude corners, and publishes progress messages along the way.
        /// maxNumberOfPois is applied only when parsing; it is not part of the order.
        /// </summary>
        public async Task<List<PointOfInterest>> GetCashBranches(Credentials credentials, double topLeftLatitude, double topLeftLongitude, double bottomRightLatitude, double bottomRightLongitude, int maxNumberOfPois, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            List<PointOfInterest> pointsOfInterest = new List<PointOfInterest>();
            if (BankContactExtensionMethods.IsDravavanBankContact(credentials.BankContact))
            {
                await ExecuteOperation(credentials, async (contact, security, securityFunction) =>
                {
                    BACAccount account = null;
                    BACTransactionBase transaction = null;

                    // Any account of the contact serves as the order's account here. A contact
                    // with no accounts gets the empty list.
                    account = contact.Accounts.FirstOrDefault();

                    if (account == null)
                        return;

                    // Create and send the order
                    BACSegment getCashBranchesOrder = await _ddbacXkolbService.CreateXKOLBGetCashBranchesWithinBoundsOrder(topLeftLatitude, topLeftLongitude, bottomRightLatitude, bottomRightLongitude);
                    transaction = new BACTransactionBase(getCashBranchesOrder, account);
                    // Progress states are published in the order Sent, Received, Parsed. If
                    // ExecuteOrder throws, Received is never published; if the failure handler
                    // throws, Parsed is never published.
                    _messenger.Publish(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.Sent));
                    DDBACResultAndMessage result = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, contact, credentials.BankContact.GetBankContactDisplayString(), contact.CustomerID, security, transaction, challengeResponseCallback).ConfigureAwait(false);

                    // Published right after the send returns, whether or not the transaction
                    // succeeded.
                    _messenger.Publish(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.Received));
                    if (result.WasLastTransactionSuccessful == false)
                        HandleFailureThrowingException(result.BACMessage, transaction, contact, security, credentials);

                    // The parsed list replaces the empty default list created at the top of the
                    // method.
                    pointsOfInterest = await _ddbacXkolbService.GetCashBranches(result.BACMessage.Transactions, maxNumberOfPois);
                    _messenger.Publish(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.Parsed));

                }, false).ConfigureAwait(false);
            }

            return pointsOfInterest;
        }
        /// <summary>
        /// Loads the locally stored accounts for the bank contact id, then walks the contact's
        /// accounts in order, matching a local account where BackendId equals AccountId. It returns
        /// the first matched account whose characteristics allow cash payment, or null if none
        /// does. Example: for contact accounts A (no local record), B (local, not cash-capable) and
        /// C (local, cash-capable), the result is C.
        /// </summary>
        private async Task<BACAccount> GetAccountForBank(int identifier, BACContact contact)
        {
            var accounts = await _accountDataService.GetAccountsByBankContactId(identifier);

            foreach (var account in contact.Accounts)
            {
                var localAccount = accounts.FirstOrDefault(x => x.BackendId == account.AccountId);
                if (localAccount != null)
                {
                    if (localAccount.Characteristics.CanBeUsedForCashPayment && localAccount.Characteristics.CanBeUsedForCashPayment)
                    {
                        return account;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the first contact account whose IBAN string-equals ibanXkolb, or null if none
        /// does. Accounts with a null IBAN are skipped.
        /// </summary>
        private BACAccount GetXkolbAccount(BACContact contact, string ibanXkolb)
        {
            foreach (var account in contact.Accounts)
            {
                // string.Equals is ordinal, so case and whitespace must match exactly. An IBAN
                // written with spaces or in lower case finds no account.
                if (account.IBAN != null && account.IBAN.Equals(ibanXkolb))
                    return account;
            }

            return null;
        }
    }
}
