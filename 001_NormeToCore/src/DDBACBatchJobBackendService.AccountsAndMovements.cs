/*
 * Maps one backend batch account and its booked statement lines onto stored Account and
 * AccountMovement entities. Each record is fetched or created through a data service, keyed on the
 * account's backend id or on the line's hash value, and then every mapped field is overwritten, so
 * repeated syncs refresh existing records instead of duplicating them. GetOrCreateMovements needs
 * an Account that already has an Id, such as one returned by GetOrCreateAccount. Any failure is
 * rethrown as UnexpectedBackendException, with the original exception kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using DDBAC.Net.Swift;

namespace NormeTo.Core
{
    /// <summary>
    /// Provides backend-services to execute a batch job with the banking server via FinTS which requests the latest
    /// account-movements from the banking server.
    /// </summary>
    public partial class DDBACBatchJobBackendService
        : AbstractDDBACService, IBatchJobBackendService
    {
        protected async Task<Account> GetOrCreateAccount(BACBatchAccount backendAccount, int contactAccountId)
        {
            // Declared outside the try block so that the catch block can put the backend id into
            // its error message.
            string backendId = null;
            backendId = backendAccount.Account.AccountId;
            try
            {
                // Returns the stored account for this backend id or a new one; the assignments
                // below replace its fields either way.
                var account = await accountDataService.GetOrCreateAccount(backendId).ConfigureAwait(false);
                account.BankContactId = contactAccountId;
                account.BackendId = backendAccount.Account.AccountId;
                account.Name = backendAccount.Account.AcctName;
                account.OwnerName = backendAccount.Account.SepaName;
                // The stored IBAN comes from ToSepaIBAN, given both the account number and the
                // backend's IBAN value.
                account.Iban = ToSepaIBAN(backendAccount.Account.AccountNumber, backendAccount.Account.IBAN);
                account.Bic = backendAccount.Account.BIC;
                account.AccountNumber = backendAccount.Account.AccountNumber;
                account.Currency = new Currency(backendAccount.Account.Currency);
                account.DateOfLastSync = System.DateTime.UtcNow;

                // The order options and capability flags are recomputed from the backend account
                // on every sync, so a capability the bank drops is cleared here too.
                account.Characteristics.DateOrderOptions = ConvertDateOrders(backendAccount.Account);
                account.Characteristics.StandingOrderOptions = ConvertStandingOrders(backendAccount.Account);
                account.Characteristics.CanBeUsedForOrder = backendAccount.Account.CanBeUsedForOrder();
                account.Characteristics.CanBeUsedForDateOrder = backendAccount.Account.CanBeUsedForDateOrder();
                account.Characteristics.CanBeUsedForStandingOrder = backendAccount.Account.CanBeUsedForStandingOrder();
                account.Characteristics.CanBeUsedForTransfer = backendAccount.Account.CanBeUsedForTransfer();
                account.Characteristics.CanBeUsedToRejectDebit = backendAccount.Account.CanBeUsedToRejectDebit();
                account.Characteristics.CanBeUsedForInstantPayment = backendAccount.Account.CanBeUsedForInstantPayment();
                account.Characteristics.Type = AccountType.Account;

                return account;
            }
            catch (Exception e)
            {
                string format = "Failed to get or create account for backend-id '{0}' of bank-contact '{1}'";
                string message = string.Format(format, backendId, contactAccountId);
                throw new UnexpectedBackendException(message, e);
            }
        }

        protected async Task<IList<AccountMovement>> GetOrCreateMovements(
            BACBatchTransactionStatement statement, Account managedAccount)
        {
            var entityMovements = new List<AccountMovement>();

            // Only booked transactions are read from the statement.
            var swiftStatement = statement.BookedTrans;

            // The transaction-text of the backend-movements is stored in
            // .BookedTrans.StatementLines.BusinessTransactionText
            foreach (BACSwiftStatementLine swiftStatementLine in swiftStatement.StatementLines)
            {
                try
                {
                    // The account's Id.Value plus the line's hash value identify a movement, so
                    // fetching the same line again returns the existing entity instead of a second
                    // one.
                    var entityMovement = await accountMovementDataService
                        .GetOrCreateAccountMovement(managedAccount.Id.Value, swiftStatementLine.HashValue)
                        .ConfigureAwait(false);

                    entityMovement.RemitterName = swiftStatementLine.Name;
                    entityMovement.BankCode = swiftStatementLine.BankCode;
                    entityMovement.AccountNumber = swiftStatementLine.AccountNumber;
                    entityMovement.Iban = ToSepaIBAN(swiftStatementLine.AccountNumber, swiftStatementLine.IBAN);
                    entityMovement.Bic = swiftStatementLine.BIC;
                    entityMovement.Amount = swiftStatementLine.Amount;
                    entityMovement.Currency = new Currency(swiftStatementLine.CurrencyCode);
                    entityMovement.IntendedUse = swiftStatementLine.Purpose;
                    entityMovement.TransactionText = swiftStatementLine.BusinessTransactionText;
                    // The backend dates are interpreted as local time and converted to UTC before
                    // they are stored.
                    entityMovement.ValidityDate = swiftStatementLine.ValidityDate.ToDateTimeInUtc(DateTimeKind.Local);
                    entityMovement.EntryDate = swiftStatementLine.EntryDate.ToDateTimeInUtc(DateTimeKind.Local);

                    // As a backup operation, we always mark new transactions as being unread.
                    //  Even if persisting fails.
                    entityMovement.IsUnread |= entityMovement.IsNew;

                    entityMovements.Add(entityMovement);
                }
                catch (Exception e)
                {
                    // The first failing line aborts the whole loop, and movements already
                    // collected are not returned; the message names the account's backend id, not
                    // the line's hash.
                    string format = "Failed to get or create account-movement with backend-id '{0}' "
                        + "of account with id '{1}'";
                    string message = string.Format(format, managedAccount.BackendId, managedAccount.Id);
                    throw new UnexpectedBackendException(message, e);
                }
            }

            return entityMovements;
        }
    }
}
