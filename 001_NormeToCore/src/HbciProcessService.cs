using System;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;

namespace NormeTo.Core
{
    /// <summary>
    /// Provides methods to initiate various HBCI processes.
    /// </summary>
    /// <preliminary/>
    public class HbciProcessService : AbstractProcessService, IHbciProcessService
    {
        /// <summary>
        /// Each backend service serves one process family. The reachability service goes to the
        /// base class and is used only through EnsureReachability.
        /// </summary>
        private readonly IAddressDataBackendService _addressDataBackendService;
        private readonly IDebitDataBackendService _debitDataBackendService;
        private readonly ICashBackendService _cashBackendService;
        private readonly IDDBACXKOLBService _dDBACXKOLBService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HbciProcessService"/> class.
        /// </summary>
        /// <param name="addressDataBackendService">An instance of <see cref="IAddressDataBackendService"/> implementing backend address change process.</param>
        /// <param name="debitDataBackendService">An instance of <see cref="IDebitDataBackendService"/> implementing backend debit data processes.</param>
        /// <param name="reachabilityService">An instance of <see cref="IReachabilityService"/> providing online status about the backend.</param>
        /// <param name="cashBackendService">An instance of <see cref="ICashBackendService"/> implementing backend payment processes.</param>
        /// <param name="ddbacXkolbService">An instance of <see cref="IDDBACXKOLBService"/> implementing backend payout of <see cref="CashSlip"/> data</param>
        public HbciProcessService(IAddressDataBackendService addressDataBackendService, IDebitDataBackendService debitDataBackendService, IReachabilityService reachabilityService, ICashBackendService cashBackendService, IDDBACXKOLBService ddbacXkolbService) : base(reachabilityService)
        {
            _addressDataBackendService = addressDataBackendService;
            _debitDataBackendService = debitDataBackendService;
            _cashBackendService = cashBackendService;
            _dDBACXKOLBService = ddbacXkolbService;
        }

        #region Change Address Data

        /// <summary>
        /// Executes the address change process.
        /// </summary>
        /// <returns>A <see cref="Task{T}"/> object representing the process. The contained <see cref="TanChallenge"/> must be processed.</returns>
        /// <param name="credentials">Customer Id, PIN plus TAN scheme and TAN medium optionally.</param>
        /// <param name="addressData">New address to be submitted.</param>
        /// <param name="challengeResponseCallback">A callback used to create a customer response for TAN challenges that are returned by the bank.</param>
        /// <param name="retryWithRdhSyncAfterError">When the bank sends an error regarding out-of-sync clients, an additional synchronization message is sent and the original one repeated.</param>
        /// <exception cref="AddressDataUpdateFailedException">The address data could not be updated with the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task<TanChallenge> ChangeAddressData(Credentials credentials, AddressData addressData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true)
        {
            // Connectivity is checked before any bank message is built. A missing connection fails
            // here with NoInternetConnectivityException. The recursive retry re-enters this
            // method, so the check runs again before the second attempt.
            await EnsureReachability().ConfigureAwait(false);

            // Only the backend call is guarded. A reachability failure above is not caught and
            // goes straight to the caller.
            try
            {
                return await _addressDataBackendService.UpdateAddressData(credentials, addressData, challengeResponseCallback).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                // The retry delegate calls this method again with retryWithRdhSyncAfterError set
                // to false, so there is at most one retry. A second out-of-sync error is not
                // retried again. The helper result comes back untyped and is cast to the return
                // type of this method, so the delegate must produce a TanChallenge.
                return (TanChallenge) await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, async () => await ChangeAddressData(credentials, addressData, challengeResponseCallback, false).ConfigureAwait(false)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Processes a <see cref="TanChallenge"/> triggered by the address change.
        /// </summary>
        /// <returns>A <see cref="Task"/> object representing the process.</returns>
        /// <param name="challengeWithResponse">A TAN challenge to be sent alone or together with the TAN from the customer.</param>
        /// <exception cref="AddressDataUpdateFailedException">The address data could not be updated with the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task ContinueAddressDataTanChallenge(TanChallenge challengeWithResponse)
        {
            // Continuing a challenge has no out-of-sync retry. RdhBankContactOutOfSyncException
            // from this step is passed to the caller unchanged, because repeating only the
            // continuation would not resend the original order.
            await EnsureReachability().ConfigureAwait(false);

            await _addressDataBackendService.ContinueTanChallenge(challengeWithResponse).ConfigureAwait(false);
        }

        #endregion

        #region Debit Data

        /// <summary>
        /// Rejects a given debit transaction.
        /// </summary>
        /// <returns>A <see cref="Task{T}"/> object representing the process. The contained <see cref="TanChallenge"/> must be processed.</returns>
        /// <param name="credentials">Customer Id, PIN plus TAN scheme and TAN medium optionally.</param>
        /// <param name="debitData">The debit transaction returned in <see cref="DebitDataFetched"/>.</param>
        /// <param name="challengeResponseCallback">A callback used to create a customer response for TAN challenges that are returned by the bank.</param>
        /// <param name="retryWithRdhSyncAfterError">When the bank sends an error regarding out-of-sync clients, an additional synchronization message is sent and the original one repeated.</param>
        /// <exception cref="DebitRejectionFailedException">The debit transaction has been refused by the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task<TanChallenge> RejectDebit(Credentials credentials, DebitData debitData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true)
        {
            // Same order as the address change: check reachability first, then send the order to
            // the bank.
            await EnsureReachability().ConfigureAwait(false);

            try
            {
                return await _debitDataBackendService.RejectDebit(credentials, debitData, challengeResponseCallback).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                // Passing false stops the retry from looping, so a debit rejection is sent at most
                // twice. The cast must match the type returned by the backend's RejectDebit.
                return (TanChallenge) await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, async () => await RejectDebit(credentials, debitData, challengeResponseCallback, false).ConfigureAwait(false)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Processes a <see cref="TanChallenge"/> triggered by the debit data rejection.
        /// </summary>
        /// <returns>A <see cref="Task"/> object representing the process.</returns>
        /// <param name="challengeWithResponse">A TAN challenge to be sent alone or together with the TAN from the customer.</param>
        /// <exception cref="DebitRejectionFailedException">The debit transaction has been refused by the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task ContinueDebitDataTanChallenge(TanChallenge challengeWithResponse)
        {
            // As with the address change, an out-of-sync error while continuing is not retried
            // here.
            await EnsureReachability().ConfigureAwait(false);

            await _debitDataBackendService.ContinueTanChallenge(challengeWithResponse).ConfigureAwait(false);
        }

        #endregion

        #region Create Payment

        /// <summary>
        /// Executes the cash payout process.
        /// </summary>
        /// <returns>A <see cref="Task{T}"/> object representing the process. The <see cref="CashSlip"/> barcode should be presented to the customer. The contained <see cref="TanChallenge"/> (if not <c>null</c>) must be processed.</returns>
        /// <param name="credentials">Customer Id, PIN plus TAN scheme and TAN medium optionally.</param>
        /// <param name="iban">The IBAN of the bank account where the amount should be taken from by the bank.</param>
        /// <param name="amount">The monetary amount which the bank is to record.</param>
        /// <param name="currency">The three-letter ISO code of the currency in which the monetary amount is given.</param>
        /// <param name="challengeResponseCallback">A callback used to create a customer response for TAN challenges that are returned by the bank.</param>
        /// <param name="retryWithRdhSyncAfterError">When the bank sends an error regarding out-of-sync clients, an additional synchronization message is sent and the original one repeated.</param>
        /// <exception cref="CreateCashPayoutFailedException">The cash payout could not happen with the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task<Tuple<CashSlip, TanChallenge>> CreateCashPayout(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true)
        {
            await EnsureReachability().ConfigureAwait(false);

            try
            {
                // The tuple always carries the slip. Its TanChallenge may be null when the bank
                // asks for no TAN, and only a non-null challenge needs
                // ContinueCashPayoutTanChallenge.
                return await _cashBackendService.CreatePayout(credentials, iban, amount, currency, challengeResponseCallback).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                // The retry keeps the same IBAN, amount and currency, so the repeated payout asks
                // for exactly the first order. The cast must match the tuple type returned by
                // CreatePayout.
                return (Tuple<CashSlip, TanChallenge>) await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, async () => await CreateCashPayout(credentials, iban, amount, currency, challengeResponseCallback, false).ConfigureAwait(false)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Executes the cash payment process.
        /// </summary>
        /// <returns>A <see cref="Task{T}"/> object representing the process. The <see cref="CashSlip"/> barcode should be presented to the customer.</returns>
        /// <param name="credentials">Customer Id, PIN plus TAN scheme and TAN medium optionally.</param>
        /// <param name="iban">The IBAN of the bank account where the amount should be booked by the bank.</param>
        /// <param name="amount">The monetary amount which the bank is to record.</param>
        /// <param name="currency">The three-letter ISO code of the currency in which the monetary amount is given.</param>
        /// <param name="challengeResponseCallback">A callback used to create a customer response for TAN challenges that are returned by the bank.</param>
        /// <param name="retryWithRdhSyncAfterError">When the bank sends an error regarding out-of-sync clients, an additional synchronization message is sent and the original one repeated.</param>
        /// <exception cref="CreateCashPaymentFailedException">The cash payment could not happen with the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task<CashSlip> CreateCashPayment(Credentials credentials, string iban, decimal amount, string currency, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true)
        {
            await EnsureReachability().ConfigureAwait(false);

            try
            {
                // Unlike the payout, only the slip is returned, so the payment flow here has no
                // TAN challenge for the caller to continue.
                return await _cashBackendService.CreatePayment(credentials, iban, amount, currency, challengeResponseCallback).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                // At most one retry, as in the other processes. The delegate result is cast back
                // to CashSlip.
                return (CashSlip) await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, async () => await CreateCashPayment(credentials, iban, amount, currency, challengeResponseCallback, false).ConfigureAwait(false)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Processes a <see cref="TanChallenge"/> triggered by the cash payout process.
        /// </summary>
        /// <returns>A <see cref="Task"/> object representing the process. The <see cref="CashSlip"/> barcode should be presented to the customer.</returns>
        /// <param name="bankContact">The bank contact that was used for the challenge.</param>
        /// <param name="challengeWithResponse">A TAN challenge to be sent alone or together with the TAN from the customer.</param>
        /// <exception cref="CreateCashPayoutFailedException">The cash payout could not happen with the bank.</exception>
        /// <exception cref="BankAccountOutOfSyncException">Any corruption was experienced while doing the online banking with the credentials. The corruption can be healed by repeating the process.</exception>
        /// <exception cref="NoInternetConnectivityException">There is currently no Internet connectivity to communicate with the bank. Make sure to check connectivity via the <see cref="IReachabilityService"/> in advance.</exception>
        public async Task<CashSlip> ContinueCashPayoutTanChallenge(BankContact bankContact, TanChallenge challengeWithResponse)
        {
            // The reachability check comes before the TAN is sent, so a response is never lost to
            // a connection that is already down.
            await EnsureReachability().ConfigureAwait(false);

            // The TAN answer must be confirmed by the bank first. The returned message is what the
            // slip details are read from.
            var messageToBank = await _cashBackendService.ContinueTanChallenge(challengeWithResponse).ConfigureAwait(false);
            // The slip is built from the first transaction of the returned message together with
            // the bank contact used for the challenge. The caller must pass the same contact that
            // was used to create the payout.
            return await _dDBACXKOLBService.GetCashSlipDetails(bankContact, messageToBank.Transactions[0]);
        }

        #endregion
    }
}
