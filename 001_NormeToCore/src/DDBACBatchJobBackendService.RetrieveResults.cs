/*
 * Turns a batch job result from the bank backend into local results. It walks the returned
 * accounts in sorted order, loads or creates each stored account, and applies each of its
 * transactions by kind: balance, statements, orders, portfolio, payee accounts and several xkolb
 * kinds. Telephone banking and card settings are stored along the way. Each processed account and
 * every collected movement, order and info item go into one result list. Accounts the backend
 * reports as deleted then lose their usage permissions. If any transaction had error severity, the
 * list is thrown inside an exception instead of returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
    {
        /// <summary>
        /// A transaction with error severity is skipped but still counted, and work goes on with
        /// the rest, so partial results survive into the exception thrown at the end.
        /// </summary>
        public async Task<IList<IBatchJobResultItem>> RetrieveBatchJobResults(Credentials credentials, BACBatchResult batchResult)
        {
            var bankContact = credentials.BankContact;

            var batchJobResults = new List<IBatchJobResultItem>();
            // Collects the highest status code of every transaction in processing order, erroneous
            // ones included; it is only handed on when errors are thrown.
            var statusSegmentStatus = new List<int>();
            var containsErrors = false;

            // Sorting with IbanLastTenDigitsComparer fixes the order of accounts in the result
            // list and of their side effects, instead of using backend order.
            var accounts = batchResult.Accounts.OrderBy(batchAccount => batchAccount.Account.IBAN, new IbanLastTenDigitsComparer()).ToList();

            foreach (var batchAccount in accounts)
            {
                // bankContact.Id must hold a value here and in every later use, since Value on an
                // empty nullable throws.
                Account acc = await GetOrCreateAccount(batchAccount, bankContact.Id.Value).ConfigureAwait(false);

                // The separate flag lets an account with no payee transaction keep its stored
                // IbansForTransfers, while a payee transaction that yields no IBANs still sets an
                // empty list.
                var ibansForTransfers = new List<string>();
                var hasIbansForTransfers = false;

                foreach (var transaction in batchAccount.Transactions)
                {
                    var statusSegment = transaction.StatusSegment;
                    statusSegmentStatus.Add(statusSegment.GetMaxStatusCode());

                    // The continue skips every kind of handling for this transaction, the xkolb
                    // branches included.
                    if (statusSegment.GetMaxStatusSeverity() == BACMessageStatus.Error)
                    {
                        containsErrors = true;
                        continue;
                    }

                    var saldo = transaction as BACBatchTransactionSaldo;

                    if (saldo != null)
                    {
                        // LastSaldo only moves when the amount changes. With Saldo 100 and a new
                        // amount of 120, LastSaldo becomes 100 and Saldo 120; a second 120 leaves
                        // both as they are.
                        if (saldo.Amount != acc.Saldo)
                            acc.LastSaldo = acc.Saldo;

                        acc.Saldo = saldo.Amount;
                    }

                    var statement = transaction as BACBatchTransactionStatement;

                    if (statement != null && statement.BookedTrans != null)
                    {
                        Mvx.TaggedTrace("DDBACBATCHJOB",
                                        "Received {0} account movements",
                                        statement.BookedTrans.StatementLines.Count);

                        var statements = await GetOrCreateMovements(statement, acc).ConfigureAwait(false);

                        // The counter is reset only when this statement brings new movements, so
                        // the count reflects the last statement on this account that had any.
                        if (statements.Any(movement => movement.IsNew))
                        {
                            acc.NumberOfMovementsInLastSync = 0;
                            acc.IsUnread = true;
                        }

                        foreach (var newAccountMovement in statements)
                        {
                            // IsNew is cleared after counting, so returned movements no longer
                            // read as new. Example: 3 new out of 5 gives a count of 3.
                            if (newAccountMovement.IsNew)
                            {
                                acc.NumberOfMovementsInLastSync = acc.NumberOfMovementsInLastSync + 1;
                                newAccountMovement.IsNew = false;
                            }
                        }

                        batchJobResults.AddRange(statements);
                    }

                    var orders = transaction as BACBatchTransactionOrders;

                    if (orders != null && orders.Orders != null)
                    {
                        batchJobResults.AddRange(GetOrderResults(bankContact, acc, orders));
                    }

                    var portfolio = transaction as BACBatchTransactionPortfolio;

                    if (portfolio != null && portfolio.StatementOfHoldings != null)
                    {
                        batchJobResults.AddRange(GetPortfolioInformationFromBatchJob(acc, portfolio));
                    }

                    var payeeAccount = transaction as BACBatchTransactionPayeeAcct;

                    if (payeeAccount != null)
                    {
                        ibansForTransfers.AddRange(GetCreditedToAccounts(payeeAccount));
                        hasIbansForTransfers = true;
                    }

                    // The xkolb checks form one else-if chain, so at most one of them handles a
                    // transaction, in addition to the typed casts above.
                    if (transaction.IsXkolbMobileTransaction()) 
				    {
					    var mobile = await xkolbService.GetXKOLBMobileResult(transaction);

                        // Telephone banking data is kept per bank contact and is created when
                        // missing.
                        var telephoneBankingData = await telephoneBankingRelatedDataDataService.GetOrCreateTelephoneBankingRelatedData(bankContact.Id.Value);

                        telephoneBankingData.TelephoneBankingEnabled = mobile.TelephoneBankingEnabled;
                        telephoneBankingData.TelephoneBankingHighlight = mobile.TelephoneBankingHighlighted;

                        await telephoneBankingRelatedDataDataService.InsertOrReplace(telephoneBankingData).ConfigureAwait(false);

						// Card data that is missing is created in memory and then written back
						// with the mobile flags.
						var cardRelatedData = await cardRelatedDataDataService.GetCardRelatedData(bankContact.Id.Value);

                        if (cardRelatedData == null)
                        {
                            cardRelatedData = new CardRelatedData { BankContactId = bankContact.Id.Value };
                        }

                        cardRelatedData.CardManagementEnabled = mobile.CardManagementEnabled;
                        cardRelatedData.CardManagementHighlight = mobile.CardManagementHighlighted;
                        await cardRelatedDataDataService.InsertOrReplace(cardRelatedData).ConfigureAwait(false);

                        // Called after both records have been written.
                        mobileMenuChangeService.MobileMenuStateUpdated();

                        // An unread document count becomes a result item only when the backend
                        // sent one.
                        if (mobile?.UnreadDocuments != null)
                        {
                            batchJobResults.Add(new UnreadPostDocumentsCount(mobile.UnreadDocuments.Value, bankContact.Id.Value));
                        }

                        // Cash permissions are reported when either IBAN list is present; the
                        // other may be null.
                        if (mobile != null && (mobile.CashPayoutIbans != null || mobile.CashPaymentIbans != null))
                        {
                            batchJobResults.Add(new CashPermissionsInfo(mobile.CashPayoutIbans,mobile.CashPaymentIbans,bankContact.Id.Value));
                        }
					}
                    else if (transaction.IsXkolbIpCostTransaction())
                    {
                        batchJobResults.AddRange(await xkolbService.GetInstantPaymentCost(bankContact.Id.Value, transaction));
                    }
                    else if (transaction.IsXkolbTbStatusTransaction())
                    {
						var telephoneBankingStatus = await xkolbService.GetTelephoneBankingStatus(transaction);

						// None leaves stored data untouched and Dissent deletes the contact's
						// telephone banking data. Any other status stores its topics and saves the
						// status name.
						if (telephoneBankingStatus.status != TelephoneBankingSetupStatus.None)
						{
							if (telephoneBankingStatus.status == TelephoneBankingSetupStatus.Dissent) 
							{
								await telephoneBankingRelatedDataService.DeleteTelephoneBankingData(bankContact.Id.Value);
							}
							else
							{
								await telephoneBankingTopicsDataService.AddTelephoneBankingStatusTopics (telephoneBankingStatus.Topics).ConfigureAwait (false);

								var telephoneBankingRelatedData = await telephoneBankingRelatedDataDataService.GetOrCreateTelephoneBankingRelatedData(bankContact.Id.Value);

								// Stored as the enum member name, not its number.
								telephoneBankingRelatedData.TelephoneBankingSetupStatus = telephoneBankingStatus.status.ToString();
								await telephoneBankingRelatedDataDataService.InsertOrReplace(telephoneBankingRelatedData);
							}
						}
                    }
                    else if (transaction.IsXkolbCardTransaction())
                    {
                        var cards = await xkolbService.GetCards(transaction);

                        // A null card list changes nothing, while an empty list still marks the
                        // contact as having no cards.
                        if (cards != null)
                        {
                            foreach (var card in cards)
                            {
                                // Each card is tied to the bank contact before the cards are
                                // saved.
                                card.BankContactId = bankContact.Id.Value;
                            }

                            await cardManagementDataService.UpdateCards(cards).ConfigureAwait(false);

                            var cardRelatedData = await cardRelatedDataDataService.GetCardRelatedData(bankContact.Id.Value).ConfigureAwait(false);

                            if (cardRelatedData == null)
                            {
                                cardRelatedData = new CardRelatedData { BankContactId = bankContact.Id.Value };
                            }

                            cardRelatedData.IsUserHasNoCards = cards.Count == 0;
                            await cardRelatedDataDataService.InsertOrReplace(cardRelatedData);
                        }
                    }
                }

                if (hasIbansForTransfers)
                {
                    acc.Characteristics.IbansForTransfers = ibansForTransfers;
                }

                // The account is added after its own items, so movements and orders precede it in
                // the list.
                batchJobResults.Add(acc);
            }

            var deletedAccounts = new List<Account>();
            foreach (var deletedBatchAccount in batchResult.AccountsThatHaveBeenDeleted)
            {
                var account = deletedBatchAccount.Account;
                Mvx.TaggedTrace(
                    "DDBACBATCHJOB",
                    "An account has been marked as deleted by the backend: " +
                    "account-number: {0}, bank-code: {1}, IBAN: {2}, Bic: {3}, backend-Id: {4}",
                    account.AccountNumber,
                    account.BankCode,
                    account.IBAN,
                    account.BIC,
                    account.AccountId);

                // Looked up by backend account id and created if absent; all five usage flags are
                // then switched off.
                var storageAccount = await accountDataService.GetOrCreateAccount(account.AccountId);
                storageAccount.Characteristics.CanBeUsedForOrder = false;
                storageAccount.Characteristics.CanBeUsedForDateOrder = false;
                storageAccount.Characteristics.CanBeUsedForStandingOrder = false;
                storageAccount.Characteristics.CanBeUsedForTransfer = false;
                storageAccount.Characteristics.CanBeUsedToRejectDebit = false;
                deletedAccounts.Add(storageAccount);
            }
            // Saved in one call after the loop, even when the list is empty.
            await accountDataService.UpdateAccounts(deletedAccounts);

            // Deletions are saved before this check, so they persist even when the method ends in
            // an exception.
            if (containsErrors)
            {
                throw new BatchJobResultsContainErrorsException(batchJobResults, statusSegmentStatus);
            }

            return batchJobResults;
        }
    }
}
