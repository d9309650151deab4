/*
 * Fetches pending direct-debit data and submits debit rejections through a FinTS dialog, but only
 * for bank contacts that pass the Dravavan check. Other contacts get an empty list or null. Both
 * public methods run their work inside the base class's ExecuteOperation, which supplies the
 * contact, security and security-function objects to the lambda. GetDebitData builds one batch job
 * with a query for each eligible, user-selected account, runs it once, then parses every response
 * segment into a DebitData. RejectDebit sends a single order for the account matching the debit's
 * IBAN and then returns a TAN challenge, returns on success, or passes the failure to the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public class DDBACDravavanDebitDataBackendService : AbstractDDBACService, IDebitDataBackendService
	{
		private const string DebitDataTransactionName = "hkdsb";

		readonly IDDBACFinTSService _ddbacFinTSService;
	    readonly IAccountDataService _accountDataService;
	    readonly IAccountViewConfigDataService _accountViewConfigDataService;

	    public DDBACDravavanDebitDataBackendService(IConfigurationService configurationService,
            IDDBACContactProcessService ddbacContactProcessService, 
            IDDBACSecurityService ddbacSecurityService,
			IReachabilityService reachabilityService,
			ISettingsDataService settingsDataService, 
			IDDBACDialogService ddbacDialogService,
            IDataContainerService dataContainerService,
			IDDBACFinTSService ddbacFinTSService,
			IAccountDataService accountDataService, 
			IAccountViewConfigDataService accountViewConfigDataService,
			ISecurityFunctionService securityFunctionService,
            IAppLockService appLockService)
			: base(configurationService,
			       ddbacContactProcessService,
			       ddbacSecurityService,
                   reachabilityService,
			       settingsDataService, 
                   ddbacDialogService,
                   dataContainerService,
				   securityFunctionService,
                   appLockService)
		{
			_ddbacFinTSService = ddbacFinTSService;
            _accountDataService = accountDataService;
            _accountViewConfigDataService = accountViewConfigDataService;
		}

		/// <summary>
		/// Results are collected in a list that the lambda fills, so the method returns whatever
		/// was parsed once ExecuteOperation finishes.
		/// </summary>
		public async Task<IList<DebitData>> GetDebitData(Credentials credentials, 
		                                                 Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			IList<DebitData> result = new List<DebitData>();

			// Contacts that fail the Dravavan check get an empty list without any dialog being
			// opened.
			if (!credentials.BankContact.IsDravavanBankContact())
			{
				return result;
			}

		    await this.ExecuteOperation(credentials, async (bacContact, bacSecurity, securityFunction) =>
		    {
		        BACBatchJob debitDataBatchJob = BACBatchJob.Create(bacContact, BACBatchOptions.None);
		        bool noDebitDataQueryAdded = true;
		        // The cache is created per call, so account view settings are looked up fresh on
		        // each query.
		        AccountViewConfigCache accountViewConfigCache = new AccountViewConfigCache(_accountDataService, _accountViewConfigDataService);
		        // Id.Value throws if the contact has no id, so the contact must already be stored.
		        int bankContactId = credentials.BankContact.Id.Value;

		        foreach (BACBatchAccount batchAccount in debitDataBatchJob.Accounts)
		        {
		            // An account needs a transaction list and permission to reject debits before a
		            // query can be queued for it.
		            if (batchAccount.Transactions == null || !batchAccount.Account.CanBeUsedToRejectDebit())
		            {
		                continue;
		            }

		            Tuple<int?, bool?> accountViewConfig = await accountViewConfigCache.Get(bankContactId, batchAccount.Account.AccountNumber).ConfigureAwait(false);
		            bool? isAccountSelected = accountViewConfig.Item2;
		            // Only an explicit true selects the account, so a config of (5, null) or (5,
		            // false) skips it.
		            if (!isAccountSelected.HasValue || !isAccountSelected.Value)
		            {
		                continue;
		            }

		            BACSegment debitDataOrder = await _ddbacFinTSService.CreateGetDebitDataOrder(batchAccount.Account);
		            batchAccount.Transactions.Add(new BACBatchTransaction(debitDataOrder, batchAccount, DebitDataTransactionName));
		            noDebitDataQueryAdded = false;
		        }

		        // When no account qualified, the bank is never contacted and the caller receives
		        // the empty list.
		        if (noDebitDataQueryAdded)
		        {
		            return;
		        }

                // The whole batch runs in one dialog with a no-op per-transaction callback, and
                // the first account's customer id stands for the contact.
                var batchJobResult = await _ddbacDialogService.ExecuteBatchJob(credentials.BankContact.Id.Value, 
                                                                          bacContact, 
                                                                          credentials.BankContact.GetBankContactDisplayString(), 
                                                                          bacContact.Accounts[0].CustomerID, 
                                                                          bacSecurity, 
                                                                          debitDataBatchJob, 
                                                                          (transaction) => 
                {
                },
                                                                          challengeResponseCallback);
                bool wasLastTransactionSuccessful = batchJobResult.WasLastTransactionSuccessful;
                BACMessage bacMessage = batchJobResult.BACMessage;

                bool queryContainsErrors = false;
                List<int> unparsableBankCodes = new List<int>();

				// The parser receives the user's stored accounts for this contact so it can match
				// each debit to an account.
				IList<Account> userChosenAccountList = await _accountDataService.GetAccountsByBankContactId(credentials.BankContact.Id.Value);
				foreach (BACBatchAccount batchAccount in debitDataBatchJob.Accounts)
				{
					if (batchAccount.Transactions == null)
					{
						continue;
					}
					foreach (BACBatchTransaction transaction in batchAccount.Transactions)
					{
						// An error marks the query as failed but the loop keeps going, so debits
						// from the other accounts are still parsed.
						if (transaction.StatusSegment.GetMaxStatusSeverity() == BACMessageStatus.Error)
						{
							queryContainsErrors = true;
						}
						else if (DebitDataTransactionName.Equals(transaction.Name) 
						    && transaction.ResponseSegments != null 
						    && transaction.ResponseSegments.Count > 0)
						{
							// Each response segment yields exactly one DebitData entry.
							foreach (BACSegment responseSegment in transaction.ResponseSegments)
							{
								result.Add(await _ddbacFinTSService.ParseGetDebitDataOrder(userChosenAccountList, responseSegment));
							}
						}
					}
				}

                if(queryContainsErrors)
                {
                    // The exception carries the partial results, so callers can still show debits
                    // that were parsed before failing.
                    throw new DebitDataQueryContainsErrorsException(result, unparsableBankCodes, "Failed to query debit data for contact '" + credentials.BankContact.Id.Value + "'");
                }
            }, false).ConfigureAwait(false);

			return result;

        }


		/// <summary>
		/// Returns null when the contact is not a Dravavan contact or when the rejection completes
		/// without a TAN; otherwise it returns the challenge for the second step.
		/// </summary>
		public async Task<TanChallenge> RejectDebit(Credentials credentials, DebitData debitData, 
                                                    Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			TanChallenge result = null;

            if (!credentials.BankContact.IsDravavanBankContact())
            {
                return result;
            }

            await this.ExecuteOperation(credentials, async (bacContact, bacSecurity, securityFunction) =>
            {
                // The debit's IBAN selects the account, and only an account that can reject debits
                // counts as a match.
                BACAccount bacAccount = GetAccountForIban(bacContact, debitData.AccountIban);
                if (bacAccount == null)
                {
                    throw new NoSuitableAccountException("Failed to execute HKDSW: No account found that has HKDSW in UPD for iban '" + debitData.AccountIban + "'.");
                }

                BACTransactionBase bacTransaction = new BACTransactionBase(await _ddbacFinTSService.CreateRejectDebitOrder(bacAccount, debitData), bacAccount);

                var res = await _ddbacDialogService.ExecuteOrder(credentials.BankContact.Id.Value, 
                                                                 bacContact, 
                                                                 credentials.BankContact.GetBankContactDisplayString(),
                                                                 bacContact.CustomerID,
                                                                 bacSecurity,
                                                                 bacTransaction,
                                                                 challengeResponseCallback).ConfigureAwait(false);

                // When the bank asks for a TAN, the order data is saved under a session id so the
                // second step can resume it, and the challenge becomes the result.
                if (res.BACMessage != null && res.BACMessage.EvaluationResult.IsTanExpected())
                {
                    string saveInSessionId = SaveOrderDataForSecondStep(credentials.BankContact, bacContact, res.BACMessage);
                    result = HandleTANChallenge(credentials.BankContact, bacContact, res.BACMessage, securityFunction, saveInSessionId);
                    return;
                }

                // Success without a TAN leaves the result null.
                if (res.WasLastTransactionSuccessful)
                {
                    return;
                }

                // Any other outcome is passed to the base class handler, which turns it into an
                // exception.
                this.HandleFailureThrowingException(res.BACMessage, bacTransaction, bacContact, bacSecurity, credentials);
            }, false).ConfigureAwait(false);

            return result;
		}


		/// <summary>
		/// Walks the contact's accounts in order and returns the first whose IBAN matches exactly
		/// and that can reject debits. An account with the right IBAN but no such permission is
		/// skipped and the search continues. Accounts without an IBAN are ignored, and null comes
		/// back when nothing matches.
		/// </summary>
		private BACAccount GetAccountForIban(BACContact bacContact, string accountIban)
		{
			foreach(BACAccount bacAccount in bacContact.Accounts)
			{
				if(bacAccount.IBAN != null && bacAccount.IBAN.Equals(accountIban))
				{
					if(bacAccount.CanBeUsedToRejectDebit())
					{
						return bacAccount;
					}
				}
			}
			
			return null;
		}
	}
}
