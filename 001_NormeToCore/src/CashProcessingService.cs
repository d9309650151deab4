/*
 * Gives cached access to cash-capable accounts and cash slips for bank contacts. Account
 * availability is cached for HttpErrorTimeout seconds, and the slip list for credentialResetDelta.
 * GetCashSlips fetches slips for every contact that passes IsDravavanBankContact in parallel and
 * merges them into one shared list. That list is returned to callers and later cleared and
 * refilled in place. Each backend method awaits EnsureReachability before doing any work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using DDBAC.Net;

namespace NormeTo.Core
{
    public class CashProcessingService : AbstractProcessService, ICashProcessingService
    {
        private const int HttpErrorTimeout = 300; // seconds the cached cash account availability stays valid
        private readonly TimeSpan credentialResetDelta;
        /// <summary>
        /// Set to the start of the last slip fetch. It begins as DateTime.MinValue, so the elapsed
        /// time on the first call is huge.
        /// </summary>
        private DateTime credentialResetTime;
        /// <summary>
        /// This one list instance is handed to every caller, so a later refresh also clears and
        /// refills the list those callers hold.
        /// </summary>
        private List<CashSlip> cashSlips;
        private Tuple<bool, bool> cashAccountsAvailable;
        private DateTime cashAccountsAvailableTimeout;
        private readonly IAccountDataService accountDataService;
        private readonly IBankContactDataService bankContactDataService;
        private readonly ICredentialsService credentialsService;
        private readonly ICashBackendService cashBackendService;

        public CashProcessingService(IAccountDataService accountDataService, IBankContactDataService bankContactDataService, ICredentialsService credentialsService,
            ICashBackendService cashBackendService, IReachabilityService reachabilityService) :
            base(reachabilityService)
        {
            this.accountDataService = accountDataService;
            this.bankContactDataService = bankContactDataService;
            this.credentialsService = credentialsService;
            this.cashBackendService = cashBackendService;
            credentialResetDelta = new TimeSpan(0, 0, 15, 0); // 15 minutes
            credentialResetTime = new DateTime();
        }

        public async Task<bool> HasCashAccount()
        {
            var accounts = await accountDataService.GetAllAccounts();
            // Returns true if any account can be used for cash payout or for payment. An empty
            // account list yields false.
            return accounts.FirstOrDefault(account => account.Characteristics.CanBeUsedForCashPayout || account.Characteristics.CanBeUsedForCashPayment) != null;
        }

        public async Task<Tuple<bool, bool>> HasCashPayoutAndPaymentAccount(bool allowCached)
        {
            // When allowCached is false, the cache is skipped but still refreshed below.
            if (allowCached && cashAccountsAvailable != null && cashAccountsAvailableTimeout >= DateTime.UtcNow)
            {
                return cashAccountsAvailable;
            }

            var accounts = await accountDataService.GetAllAccounts();
            var hasPayoutAccount = false;
            var hasPaymentAccount = false;

            foreach (var account in accounts)
            {
                hasPayoutAccount |= account.Characteristics.CanBeUsedForCashPayout;
                hasPaymentAccount |= account.Characteristics.CanBeUsedForCashPayment;
                // Stops scanning once both flags are true, because later accounts cannot change
                // the result.
                if (hasPayoutAccount && hasPaymentAccount)
                {
                    break;
                }
            }

            cashAccountsAvailableTimeout = DateTime.UtcNow.AddSeconds(HttpErrorTimeout);
            // Item1 holds the payout flag and Item2 the payment flag.
            cashAccountsAvailable = new Tuple<bool, bool>(hasPayoutAccount, hasPaymentAccount);

            return cashAccountsAvailable;
        }

        public async Task<CashSlip> GetCashSlip(int bankContactId, string slipId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            await EnsureReachability();

            var bankContact = await bankContactDataService.GetBankContact(bankContactId).ConfigureAwait(false);
            var credentials = await credentialsService.GetCredentialsForBankContact(bankContact, false).ConfigureAwait(false);
            var result = await cashBackendService.GetCashSlipDetails(credentials, slipId, challengeResponseCallback);

            return result;
        }

        public async Task<Tuple<List<CashSlip>, Exception>> GetCashSlips(bool force, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            await EnsureReachability();

            // An empty cached list never counts as a hit, so a fetch that returned no slips is
            // retried on every call.
            if (cashSlips != null && cashSlips.Count > 0)
            {
                // Example: a non-forced call 10 minutes after the last fetch reuses the list; one
                // at 16 minutes fetches again.
                if (!force && DateTime.UtcNow - credentialResetTime <= credentialResetDelta)
                {
                    return new Tuple<List<CashSlip>, Exception>(cashSlips, null);
                }
            }

            // Stamped before fetching, so the window restarts even if the fetch then throws.
            credentialResetTime = DateTime.UtcNow;
            var bankContacts = await bankContactDataService.GetBankContacts(false).ConfigureAwait(false);

            // Only use dravavan bank contacts
            var contacts = bankContacts.Where(contact => contact.IsDravavanBankContact()).ToList();
            var credentials = await credentialsService.GetCredentialsForBankContacts(contacts,
                ommitSavingEnteredCredentialsOption: false).ConfigureAwait(false);
            if (credentials == null || credentials.Count == 0)
            {
                // Thrown before the list is cleared, so the previous slips stay cached.
                throw new NoDravavanContactException();
            }

            if (cashSlips != null)
            {
                cashSlips.Clear();
            }
            else
            {
                cashSlips = new List<CashSlip>();
            }

            // Starts one backend request per credential, and they all run at the same time.
            var tasks = new List<Task<IList<CashSlip>>>();
            foreach (var item in credentials)
            {
                tasks.Add(cashBackendService.GetCashSlips(item, null, 30, challengeResponseCallback));
            }

            Exception exception = null;
            try
            {
                await Task.WhenAll(tasks);
            }
            catch
            {
                foreach (var item in tasks)
                {
                    // A faulted task's Exception is an AggregateException, which is unwrapped to
                    // its first inner exception. If several tasks fail, the one checked last wins.
                    // Canceled tasks have no Exception and are skipped.
                    if (item.Exception != null)
                    {
                        // We really only expect AggregateExceptions here - this the most elegant way to handle this
                        // in C# 6.0 we could use the '?' operator to say 'execption as AggregateException?.InnerException'
                        exception = item.Exception;
                        var aggregateException = exception as AggregateException;
                        if (aggregateException != null)
                        {
                            exception = aggregateException.InnerException;
                        }
                    }
                }
            }

            foreach (var item in tasks)
            {
                // Only tasks that succeeded add slips, and awaiting them here returns at once.
                // Example: with three credentials and one failure, the slips of the other two are
                // returned together with that failure.
                if (item.IsCompleted && item.Status == TaskStatus.RanToCompletion)
                {
                    var result = await item;
                    cashSlips.AddRange(result);
                }
            }

            return new Tuple<List<CashSlip>, Exception>(cashSlips, exception);
        }
    }
}
