/*
 * Runs synchronization of bank contacts' accounts, statements, orders and templates by handing the
 * work to the account and bank-contact services, while tracking and broadcasting per-contact
 * progress. Each public entry point awaits the base class's reachability check and skips contacts
 * that already have a progress entry in the shared list, which is guarded by a reader-writer lock.
 * A run publishes simulated progress up to 0.75 over about a second, then 1.0 in a finally block,
 * which removes the contact's entry again. The batch methods start one task per credential and
 * gather their failures into a single SynchronizationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using BACChallengeResponseDataCallback = System.Func<DDBAC.Net.BACContact, string, DDBAC.Net.BACChallengeResponseData, System.Threading.Tasks.Task<DDBAC.Net.BACSecureString>>;

namespace NormeTo.Core
{
    public class SynchronizationProcessService : AbstractProcessService, ISynchronizationProcessService
    {
        private readonly IBankContactDataService bankContactDataService;
        private readonly IAccountProcessService accountProcessService;
        private readonly IBankContactProcessService bankContactProcessService;
        private readonly ICredentialsService credentialsService;
        private readonly IMvxMessenger messenger;
        private readonly IBankContactBackendService bankContactBackendService;

        /// <summary>
        /// Returns a copy taken under the read lock, so callers can enumerate it while other
        /// threads add or remove entries.
        /// </summary>
        public IList<SynchronizationProgress> CurrentSynchronizationProgresses { get { return PerformWithinLockForReading(() => new List<SynchronizationProgress>(progresses)); } }
        /// <summary>
        /// True while any contact has a progress entry; each call builds a fresh copy of the list
        /// just to count it.
        /// </summary>
        public bool IsSynchronizing { get { return CurrentSynchronizationProgresses.Count > 0; } }

        /// <summary>
        /// A contact counts as synchronizing while it has an entry here. The entry appears with its
        /// first published progress value and goes away when a value within 0.005 of 1.0 is
        /// published.
        /// </summary>
        private readonly IList<SynchronizationProgress> progresses = new List<SynchronizationProgress>();
        /// <summary>
        /// Each lock helper takes this lock once per call and calls no other helper while holding
        /// it.
        /// </summary>
        private ReaderWriterLockSlim progressLock = new ReaderWriterLockSlim();

        public SynchronizationProcessService(IBankContactDataService bankContactDataService, IAccountProcessService accountProcessService,
            IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService,
            IMvxMessenger messenger, IBankContactBackendService bankContactBackendService,
            IReachabilityService reachabilityService)
            : base(reachabilityService)
        {
            this.bankContactDataService = bankContactDataService;
            this.accountProcessService = accountProcessService;
            this.bankContactProcessService = bankContactProcessService;
            this.credentialsService = credentialsService;
            this.messenger = messenger;
            this.bankContactBackendService = bankContactBackendService;
        }

        #region ISynchronizationProcessService Methods

        /// <summary>
        /// Uses the default query interval (false) but forwards updateBPD. Returns silently when
        /// every contact is already synchronizing or none exist.
        /// </summary>
        public async Task SynchronizeDataForAllBankContacts(BACChallengeResponseDataCallback challengeResponseCallback, bool updateBPD = false)
        {
            await EnsureReachability();
            // Drops contacts that already have a progress entry, so two overlapping calls do not
            // both start work for the same contact.
            IList<BankContact> bankContacts = ToListOfBankContacts(await bankContactDataService.GetBankContacts(false));

            // Nothing has been published yet, so an early return leaves no progress entries
            // behind.
            if (bankContacts.Count == 0) { return; }

            IList<Credentials> credentials = await credentialsService.GetCredentialsForBankContacts(bankContacts, false);
            // The list is rebuilt from the returned credentials, so every later progress message
            // follows the credentials list rather than the filtered contacts.
            bankContacts = IListExtensionMethods.ToListOfBankContacts(credentials);
            // Publishing 0.0 adds an entry for each contact, which makes concurrent calls skip
            // them from this point on.
            PublishProgressMessages(bankContacts, 0.0f);

            List<Exception> exceptions = new List<Exception>();
            // The real work starts running as the tasks are created, before the simulated progress
            // begins. Exceptions thrown while a task is being built go straight into exceptions.
            IList<Task> tasks = CreateTasksForSynchronizeDataForBankContacts(credentials, exceptions, challengeResponseCallback, false, updateBPD);

            try
            {
                // The simulation always waits about one second alongside the real work; WhenAll
                // then waits for whatever work is still left.
                await SimulateProgress(bankContacts);
                await Task.WhenAll(tasks);
            }
            catch
            {
                // Task.WhenAll rethrows only one exception, so the full set is read back from the
                // tasks themselves and replaces the list.
                exceptions = IListExtensionMethods.GetExceptions(tasks);
            }
            finally
            {
                // Publishing 1.0 removes every contact's progress entry whether the tasks
                // succeeded or failed.
                PublishProgressMessages(bankContacts, 1.0f);

                if (exceptions.Count > 0)
                {
                    // Thrown from the finally block after the 1.0 progress message, so subscribers
                    // learn that the run ended before the caller sees the error.
                    throw IListExtensionMethods.CreateSynchronizationException(exceptions, bankContacts.Count);
                }
            }
        }

        /// <summary>
        /// Same flow as the all-contacts variant, limited to the given ids and forwarding
        /// useMaximalQueryInterval.
        /// </summary>
        public async Task SynchronizeDataForBankContacts(IList<int> bankContactIds, BACChallengeResponseDataCallback challengeResponseCallback, bool useMaximalQueryInterval = false, bool updateBPD = false)
        {
            await EnsureReachability();
            IList<BankContact> bankContacts = ToListOfBankContacts(await bankContactDataService.GetBankContacts(bankContactIds, false));

            if (bankContacts.Count == 0) { return; }
            
            IList<Credentials> credentials = await credentialsService.GetCredentialsForBankContacts(bankContacts, false);
            bankContacts = IListExtensionMethods.ToListOfBankContacts(credentials);
            PublishProgressMessages(bankContacts, 0.0f);

            List<Exception> exceptions = new List<Exception>();
            IList<Task> tasks = CreateTasksForSynchronizeDataForBankContacts(credentials, exceptions, challengeResponseCallback, useMaximalQueryInterval, updateBPD);

            try
            {
                await SimulateProgress(bankContacts);
                await Task.WhenAll(tasks);
            }
            catch
            {
                exceptions = IListExtensionMethods.GetExceptions(tasks);
            }
            finally
            {
                PublishProgressMessages(bankContacts, 1.0f);

                if (exceptions.Count > 0)
                {
                    throw IListExtensionMethods.CreateSynchronizationException(exceptions, bankContacts.Count);
                }
            }
        }

        /// <summary>
        /// Returns without doing anything when the contact is already synchronizing, its setup is
        /// not finished, or no credentials come back. The credentials overload then checks
        /// reachability and the in-progress state a second time.
        /// </summary>
        public async Task SynchronizeDataForBankContact(int bankContactId, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            if (await ShouldSynchronizeBankContact(bankContactId))
            {
                BankContact bankContact = await bankContactDataService.GetBankContact(bankContactId);

                if (bankContact.Characteristics.IsSetupFinished)
                {
                    Credentials credentials = await credentialsService.GetCredentialsForBankContact(bankContact, false);

                    if (credentials != null)
                    {
                        await SynchronizeDataForBankContact(credentials, challengeResponseCallback).ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the batch methods, this does not publish 0.0 first. The contact's first progress
        /// entry appears only after the first simulated step, about 333 ms later with the defaults.
        /// </summary>
        public async Task SynchronizeDataForBankContact(Credentials credentials, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");

            if (await ShouldSynchronizeBankContact(credentials.BankContact))
            {
                // With the defaults, interval = 1000 / 3 = 333 ms and increment = 0.75 / 3 = 0.25,
                // so 0.25, 0.5 and 0.75 are published.
                await SimulateProgress(new List<BankContact> { credentials.BankContact });

                try
                {
                    // An RDH contact that is not yet approved is first synchronized with the bank.
                    // Any other contact goes straight to the account and statement update.
                    if ((!credentials.BankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod()) || (credentials.BankContact.Characteristics.IsApproved))
                    {
                        await accountProcessService.UpdateAccountsAndStatementsWithCredentials(credentials, challengeResponseCallback, true, false, false);
                    }
                    else
                    {
                        await bankContactProcessService.SynchronizeBankContact(credentials);
                        // The contact is reloaded to see whether that synchronization approved it.
                        // If it is still unapproved, the method ends without updating accounts and
                        // without an error.
                        BankContact bankContact = await bankContactDataService.GetBankContact(credentials.BankContact.Id.Value);

                        if (bankContact.Characteristics.IsApproved)
                        {
                            // Builds new credentials from the reloaded contact and the original
                            // password, so the update sees the approved state.
                            await accountProcessService.UpdateAccountsAndStatementsWithCredentials(new Credentials(bankContact, credentials.Password), challengeResponseCallback, true, false, false);
                        }
                    }
                }
                catch (ChallengeResponseSuspendedException)
                {
                    // A suspended challenge-response passes through unwrapped; every other
                    // exception is wrapped in SynchronizationException with the contact's name.
                    throw;
                }
                catch (Exception exception)
                {
                    throw new SynchronizationException(String.Format("Failed to synchronize balance and statements for accounts of bank-contact '{0}'", credentials.BankContact.DisplayName), exception);
                }
                finally
                {
                    // Runs on success and on failure, removing the contact's progress entry.
                    PublishProgressMessages(new List<BankContact> { credentials.BankContact }, 1.0f);
                }
            }
        }

        /// <summary>
        /// Credentials with a null or id-less BankContact make the method return without doing
        /// anything.
        /// </summary>
        public async Task SynchronizeAccountBalancesAndStatementsForTransfer(Account remitterAccount, Account remitteeAccount, Credentials credentials, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            ArgAssertion.AssertArgumentIsNotNull(remitterAccount, "remitterAccount");
            ArgAssertion.AssertArgumentIsNotNull(remitteeAccount, "remitteeAccount");
            ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");

            if (await ShouldSynchronizeBankContact(credentials.BankContact))
            {
                List<BankContact> bankContacts = new List<BankContact> { credentials.BankContact };
                await SimulateProgress(bankContacts);

                try
                {
                    await accountProcessService.UpdateAccountBalancesAndStatementsForTransfer(remitterAccount, remitteeAccount,
                        credentials, challengeResponseCallback, true);
                }
                catch (Exception exception)
                {
                    // Wraps any failure, including a suspended challenge-response, because this
                    // method has no separate catch for it.
                    throw new SynchronizationException(String.Format("Failed to synchronize balances and statements for transfer from '{0}' to '{1}'", remitterAccount.DisplayName, remitteeAccount.DisplayName), exception);
                }
                finally
                {
                    PublishProgressMessages(bankContacts, 1.0f);
                }
            }
        }

        /// <summary>
        /// Same progress and error-wrapping pattern as the transfer variant, for a single account.
        /// </summary>
        public async Task SynchronizeAccountBalanceAndStatementsForAccount(Account account, Credentials credentials, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            ArgAssertion.AssertArgumentIsNotNull(account, "account");
            ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");

            if (await ShouldSynchronizeBankContact(credentials.BankContact))
            {
                List<BankContact> bankContacts = new List<BankContact> { credentials.BankContact };
                await SimulateProgress(bankContacts);

                try
                {
                    await accountProcessService.UpdateAccountBalanceAndStatementsForAccount(account, credentials, challengeResponseCallback, true);
                }
                catch (Exception exception)
                {
                    throw new SynchronizationException(String.Format("Failed to synchronize balance and statements for account '{0}'", account.DisplayName), exception);
                }
                finally
                {
                    PublishProgressMessages(bankContacts, 1.0f);
                }
            }
        }

        /// <summary>
        /// Same pattern, updating the account's orders.
        /// </summary>
        public async Task SynchronizeOrdersForAccount(Account account, Credentials credentials, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            ArgAssertion.AssertArgumentIsNotNull(account, "account");
            ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");

            if (await ShouldSynchronizeBankContact(credentials.BankContact))
            {
                List<BankContact> bankContacts = new List<BankContact> { credentials.BankContact };
                await SimulateProgress(bankContacts);

                try
                {
                    await accountProcessService.UpdateOrdersForAccount(account, credentials, challengeResponseCallback, true);
                }
                catch (Exception exception)
                {
                    throw new SynchronizationException(String.Format("Failed to synchronize orders for account '{0}'", account.DisplayName), exception);
                }
                finally
                {
                    PublishProgressMessages(bankContacts, 1.0f);
                }
            }
        }

        /// <summary>
        /// Same pattern, for the bank contact's templates.
        /// </summary>
        public async Task SynchronizeTemplates(Credentials credentials, BACChallengeResponseDataCallback challengeResponseCallback)
        {
            ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");

            if (await ShouldSynchronizeBankContact(credentials.BankContact))
            {
                List<BankContact> bankContacts = new List<BankContact> { credentials.BankContact };
                await SimulateProgress(bankContacts);

                try
                {
                    await accountProcessService.UpdateTemplates(credentials, challengeResponseCallback, true);
                }
                catch (Exception exception)
                {
                    // The null guard only affects the message. A null BankContact already makes
                    // ShouldSynchronizeBankContact return false, so this catch is never reached
                    // for one.
                    throw new SynchronizationException(String.Format("Failed to synchronize templates for bank-contact '{0}'", credentials.BankContact != null ? credentials.BankContact.DisplayName : "null"), exception);
                }
                finally
                {
                    PublishProgressMessages(bankContacts, 1.0f);
                }
            }
        }

        #endregion ISynchronizationProcessService Methods

        #region Calculation Methods

        /// <summary>
        /// A null or empty input gives a new empty list. Otherwise contacts that already have a
        /// progress entry are removed.
        /// </summary>
        private IList<BankContact> ToListOfBankContacts(IList<BankContact> bankContacts)
        {
            return ((bankContacts != null) && (bankContacts.Count > 0)) ? bankContacts.Where(x => !IsSynchronizingBankContact(x)).ToList() : new List<BankContact>();
        }

        /// <summary>
        /// Credentials whose task construction throws get no task, and their exception is recorded
        /// in exceptions instead.
        /// </summary>
        private IList<Task> CreateTasksForSynchronizeDataForBankContacts(IList<Credentials> credentials, IList<Exception> exceptions, BACChallengeResponseDataCallback challengeResponseCallback, bool useMaximalQueryInterval = false, bool updateBPD = false)
        {
            List<Task> tasks = new List<Task>();

            foreach (Credentials currentCredentials in credentials)
            {
                try
                {
                    Task task;

                    if ((currentCredentials.BankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod()) && (!currentCredentials.BankContact.Characteristics.IsApproved))
                    {
                        // The RDH path is wrapped in Task.Run so its three sequential awaits form
                        // one task. It always passes false for updateBPD.
                        task = Task.Run(async () =>
                        {
                            await bankContactProcessService.SynchronizeBankContact(currentCredentials);
                            BankContact bankContact = await bankContactDataService.GetBankContact(currentCredentials.BankContact.Id.Value);

                            if (bankContact.Characteristics.IsApproved)
                            {
                                // currentCredentials is a per-iteration foreach variable, so each
                                // lambda uses its own credentials.
                                await accountProcessService.UpdateAccountsAndStatementsWithCredentials(new Credentials(bankContact, currentCredentials.Password), challengeResponseCallback, true, useMaximalQueryInterval, false);
                            }
                        });
                    }
                    else
                    {
                        // The returned task is already running, so nothing else is needed to start
                        // it here.
                        task = accountProcessService.UpdateAccountsAndStatementsWithCredentials(currentCredentials, challengeResponseCallback, true, useMaximalQueryInterval, updateBPD);
                    }

                    tasks.Add(task);
                }
                catch (Exception exception) { exceptions.Add(exception); }
            }

            return tasks;
        }

        /// <summary>
        /// A null contact or one without an Id returns false without awaiting the reachability
        /// check.
        /// </summary>
        private async Task<bool> ShouldSynchronizeBankContact(BankContact bankContact)
        {
            bool shouldSynchronize = false;

            if ((bankContact != null) && (bankContact.Id.HasValue))
            {
                shouldSynchronize = await ShouldSynchronizeBankContact(bankContact.Id.Value);
            }

            return shouldSynchronize;
        }

        /// <summary>
        /// The reachability check is awaited before the in-progress lookup.
        /// </summary>
        private async Task<bool> ShouldSynchronizeBankContact(int bankContactId)
        {
            await EnsureReachability();
            return !IsSynchronizingBankContact(bankContactId);
        }

        private bool IsSynchronizingBankContact(BankContact bankContact)
        {
            return (bankContact != null) && (bankContact.Id.HasValue) && IsSynchronizingBankContact(bankContact.Id.Value);
        }

        /// <summary>
        /// Holds the read lock only for the list search, not for the caller's later decision.
        /// </summary>
        private bool IsSynchronizingBankContact(int bankContactId)
        {
            return PerformWithinLockForReading(() => SynchronizationProgressExtensionMethods.ContainsProgressForBankContact(progresses, bankContactId));
        }

        /// <summary>
        /// The loop ends once progress reaches maximalProgress. With startProgress ≥
        /// maximalProgress, no message is published and no delay happens.
        /// </summary>
        private async Task SimulateProgress(IList<BankContact> bankContacts, float startProgress = 0.0f, float maximalProgress = 0.75f, int duration = 1000, int steps = 3)
        {
            int interval = duration / steps;
            float increment = (maximalProgress - startProgress) / steps;
            float progress = startProgress;

            while (progress < maximalProgress)
            {
                await Task.Delay(interval);
                progress += increment;
                PublishProgressMessages(bankContacts, progress);
            }
        }

        /// <summary>
        /// Each contact must have an Id; Id.Value throws InvalidOperationException for a null Id.
        /// </summary>
        private void PublishProgressMessages(IList<BankContact> bankContacts, float valueOfAggregatedProgress = float.Epsilon)
        {
            foreach (var bankContact in bankContacts)
            {
                // Replaces the contact's previous entry with one carrying the new value.
                SynchronizationProgress progress = new SynchronizationProgress(bankContact.Id.Value, valueOfAggregatedProgress);

                AddSynchronizationProgress(progress);
                Publish(progress);

                // The 1.0 message is added and published before its entry is removed, so
                // subscribers still receive the final value. Values such as 0.75 stay in the list.
                if (Math.Abs(valueOfAggregatedProgress - 1.0f) < 0.005) { RemoveSynchronizationProgress(progress); }
            }
        }

        #endregion Calculation Methods

        #region Secondary Methods

        /// <summary>
        /// The message carries this service as its sender.
        /// </summary>
        private void Publish(SynchronizationProgress progress)
        {
            SynchronizationProgressMessage message = new SynchronizationProgressMessage(this, progress);
            messenger.Publish(message);
        }

        /// <summary>
        /// The remove and the add take the write lock separately, so a reader can briefly see the
        /// contact with no entry between them.
        /// </summary>
        private void AddSynchronizationProgress(SynchronizationProgress progress)
        {
            RemoveSynchronizationProgress(progress);
            PerformWithinLockForWriting(() => { progresses.Add(progress); });
        }

        private void RemoveSynchronizationProgress(SynchronizationProgress progress)
        {
            PerformWithinLockForWriting(() => { progresses.Remove(progress); });
        }

        /// <summary>
        /// The function runs while the read lock is held, and its result is returned only after the
        /// lock is released.
        /// </summary>
        private TResult PerformWithinLockForReading<TResult>(Func<TResult> function)
        {
            TResult result;

            try
            {
                progressLock.EnterReadLock();
                result = function();
            }
            finally
            {
                progressLock.ExitReadLock();
            }

            return result;
        }

        /// <summary>
        /// The finally block releases the write lock even when action throws.
        /// </summary>
        private void PerformWithinLockForWriting(Action action)
        {
            try
            {
                progressLock.EnterWriteLock();

                action();
            }
            finally
            {
                progressLock.ExitWriteLock();
            }
        }

        #endregion Secondary Methods
    }
}
