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
        public async Task<IList<IBatchJobResultItem>> RetrieveBatchJobResults(ISettingsService settingsService, BACBatchResult batchResult)
        {
            var bankContact = settingsService.BankContact;

            var batchJobResults = new List<IBatchJobResultItem>();
            var statusSegmentStatus = new List<int>();
            var containsErrors = false;

            var accounts = batchResult.Accounts.OrderBy(batchAccount => batchAccount.Account.IBAN, new IbanLastTenDigitsComparer()).ToList();

            foreach (var batchAccount in accounts)
            {
                Account acc = await CreateOrUpdateAccount(batchAccount, bankContact.Id.Value).ConfigureAwait(false);

                var ibansForTransfers = new List<string>();
                var hasIbansForTransfers = false;

                foreach (var transaction in batchAccount.Transactions)
                {
                    var statusSegment = transaction.StatusSegment;
                    statusSegmentStatus.Add(statusSegment.GetMaxStatusCode());

                    if (statusSegment.GetMaxStatusSeverity() == BACMessageStatus.Error)
                    {
                        containsErrors = true;
                        continue;
                    }

                    var saldo = transaction as BACBatchTransactionSaldo;

                    if (saldo != null)
                    {
                        acc.LastSaldo = acc.Saldo;

                        acc.Saldo = saldo.Amount;
                    }

                    var statement = transaction as BACBatchTransactionStatement;

                    if (statement != null && statement.BookedTrans != null)
                    {
                        Mvx.TaggedTrace("DDBACBATCHJOB",
                                        "Received {0} account movements",
                                        statement.BookedTrans.StatementLines.Count);

                        var statements = await GetAccountMovements(acc, statement).ConfigureAwait(false);

                        foreach (var newAccountMovement in statements)
                        {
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
                        batchJobResults.AddRange(GetPortfolioResults(acc, portfolio));
                    }

                    var payeeAccount = transaction as BACBatchTransactionPayeeAcct;

                    if (payeeAccount != null)
                    {
                        ibansForTransfers.AddRange(GetIbansForTransfers(payeeAccount));
                        hasIbansForTransfers = true;
                    }

                    if (transaction.IsXkolbMobileTransaction()) 
				    {
					    var mobile = await _backendService.GetXKOLBMobileResult(transaction);

                        var telephoneBankingData = await _tbrelDataManager.GetOrCreateTelephoneBankingRelatedData(bankContact.Id.Value);

                        telephoneBankingData.TelephoneBankingEnabled = mobile.TelephoneBankingEnabled;
                        telephoneBankingData.TelephoneBankingHighlight = mobile.TelephoneBankingHighlighted;

                        await _tbrelDataManager.InsertOrReplace(telephoneBankingData).ConfigureAwait(false);

						var cardRelatedData = await _dataManager.GetCardRelatedData(bankContact.Id.Value);

                        if (cardRelatedData == null)
                        {
                            cardRelatedData = new CardRelatedData { BankContactId = bankContact.Id.Value };
                        }

                        cardRelatedData.CardManagementEnabled = mobile.CardManagementEnabled;
                        cardRelatedData.CardManagementHighlight = mobile.CardManagementHighlighted;
                        await _dataManager.InsertOrReplace(cardRelatedData).ConfigureAwait(false);

                        _mobileMenuStateService.MobileMenuStateUpdated();

                        if (mobile?.UnreadDocuments != null)
                        {
                            batchJobResults.Add(new UnreadPostDocumentsCount(mobile.UnreadDocuments.Value, bankContact.Id.Value));
                        }

                        if (mobile != null && (mobile.CashPayoutIbans != null || mobile.CashPaymentIbans != null))
                        {
                            batchJobResults.Add(new CashPermissionsInfo(mobile.CashPayoutIbans,mobile.CashPaymentIbans,bankContact.Id.Value));
                        }
					}
                    else if (transaction.IsXkolbIpCostTransaction())
                    {
                        batchJobResults.AddRange(await _backendService.GetInstantPaymentCost(bankContact.Id.Value, transaction));
                    }
                    else if (transaction.IsXkolbTbStatusTransaction())
                    {
						var tbstatus = await _backendService.GetTelephoneBankingStatus(transaction);

						if (tbstatus.status != TelephoneBankingSetupStatus.None)
						{
							if (tbstatus.status == TelephoneBankingSetupStatus.Dissent) 
							{
								await _telephoneBankingRelatedDataService.DeleteTelephoneBankingData(bankContact.Id.Value);
							}
							else
							{
								await _errorHandlingService.AddTelephoneBankingStatusTopics (tbstatus.Topics).ConfigureAwait (false);

								var tbrd = await _tbrelDataManager.GetOrCreateTelephoneBankingRelatedData(bankContact.Id.Value);

								tbrd.TelephoneBankingSetupStatus = tbstatus.status.ToString();
								await _tbrelDataManager.InsertOrReplace(tbrd);
							}
						}
                    }
                    else if (transaction.IsXkolbCardTransaction())
                    {
                        var cards = await _backendService.GetCards(transaction);

                        if (cards != null)
                        {
                            foreach (var card in cards)
                            {
                                card.BankContactId = bankContact.Id.Value;
                            }

                            await _cardsDataManager.UpdateCards(cards).ConfigureAwait(false);

                            var cardRelatedData = await _dataManager.GetCardRelatedData(bankContact.Id.Value).ConfigureAwait(false);

                            if (cardRelatedData == null)
                            {
                                cardRelatedData = new CardRelatedData { BankContactId = bankContact.Id.Value };
                            }

                            cardRelatedData.IsUserHasNoCards = cards.Count == 0;
                            await _dataManager.InsertOrReplace(cardRelatedData);
                        }
                    }
                }

                if (hasIbansForTransfers)
                {
                    acc.Characteristics.IbansForTransfers = ibansForTransfers;
                }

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

                var storageAccount = await _storageManager.GetOrCreateAccount(account.AccountId);
                storageAccount.Characteristics.CanBeUsedForOrder = false;
                storageAccount.Characteristics.CanBeUsedForDateOrder = false;
                storageAccount.Characteristics.CanBeUsedForStandingOrder = false;
                storageAccount.Characteristics.CanBeUsedForTransfer = false;
                storageAccount.Characteristics.CanBeUsedToRejectDebit = false;
                deletedAccounts.Add(storageAccount);
            }
            await _storageManager.UpdateAccounts(deletedAccounts);

            if (containsErrors)
            {
                throw new BatchJobResultsContainErrorsException(batchJobResults, statusSegmentStatus);
            }

            return batchJobResults;
        }
    }
}
