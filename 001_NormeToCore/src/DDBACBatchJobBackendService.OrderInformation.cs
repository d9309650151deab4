/*
 * Turns DDBAC batch job results into the service's own result items: pending orders, standing
 * orders, remittance templates and depot holdings. It also has helpers for recipient IBANs and for
 * choosing between an account number and an IBAN. Each order-style method walks batch.Orders,
 * skips messages without SEPA orders, reads only the first order of each message, and stamps the
 * item with the given bank contact and account ids. The portfolio method also writes into the
 * account passed in before it lists holdings. The methods share no state, and each returns a new
 * list.
 */
namespace NormeTo.Core
{
    using System;
    using System.Collections.Generic;
    using DDBAC.Net;
    using DDBAC.Net.Swift;

    public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
    {
        /// <summary>
        /// Builds one PendingOrder per usable message, typed DateOrder. It takes its execution date
        /// from the SEPA message, has no cycle, and uses default(DateTime) as FinalExecution.
        /// </summary>
        private IList<IBatchJobResultItem> GetPendingOrderInformationFromJob(BankContact bankContact, Account account, BACBatchTransactionOrders batch)
        {
            var batchResultItems = new List<IBatchJobResultItem>();
            foreach (BACBatchSepaMessage batchSepaMessage in batch.Orders)
            {
                // Messages with a null or empty Orders list are skipped, so the result can be
                // shorter than batch.Orders. Orders after index 0 in a message are ignored.
                if ((batchSepaMessage.SepaMessage.Orders != null) && (batchSepaMessage.SepaMessage.Orders.Count > 0))
                {
                    var order = new PendingOrder();
                    order.BackendId = batchSepaMessage.OrderID;
                    order.BankContactId = bankContact.Id.Value;
                    order.RemitterAccountId = account.Id.Value;
                    order.Amount = batchSepaMessage.SepaMessage.Orders[0].Amount;
                    order.Currency = new Currency(batchSepaMessage.SepaMessage.Orders[0].CurrencyCode);
                    order.RemitteeName = batchSepaMessage.SepaMessage.Orders[0].ToAccount.NameEins;
                    order.RemitteeIban = batchSepaMessage.SepaMessage.Orders[0].ToAccount.IBAN;
                    order.IntendedUse = batchSepaMessage.SepaMessage.Orders[0].Purpose;
                    order.Type = OrderType.DateOrder;
                    order.DateOfExecution = batchSepaMessage.SepaMessage.ExecutionDate;
                    order.Cycle = null;
                    // default(DateTime) is DateTime.MinValue, the same value the standing-order
                    // path stores when no last date exists.
                    order.FinalExecution = default(DateTime);
                    batchResultItems.Add(order);
                }
            }
            return batchResultItems;
        }

        /// <summary>
        /// Standing orders reuse PendingOrder and differ from the pending path only in Type, the
        /// dates taken from Recurring, and the cycle.
        /// </summary>
        private IList<IBatchJobResultItem> GetStandingOrderInformationFromJob(BankContact bankContact, Account account, BACBatchTransactionOrders batch)
        {
            var batchResultItems = new List<IBatchJobResultItem>();
            foreach (BACBatchSepaMessage batchSepaMessage in batch.Orders)
            {
                if ((batchSepaMessage.SepaMessage.Orders != null) && (batchSepaMessage.SepaMessage.Orders.Count > 0))
                {
                    var order = new PendingOrder();
                    order.BackendId = batchSepaMessage.OrderID;
                    order.BankContactId = bankContact.Id.Value;
                    order.RemitterAccountId = account.Id.Value;
                    order.Amount = batchSepaMessage.SepaMessage.Orders[0].Amount;
                    order.Currency = new Currency(batchSepaMessage.SepaMessage.Orders[0].CurrencyCode);
                    order.RemitteeName = batchSepaMessage.SepaMessage.Orders[0].ToAccount.NameEins;
                    order.RemitteeIban = batchSepaMessage.SepaMessage.Orders[0].ToAccount.IBAN;
                    order.IntendedUse = batchSepaMessage.SepaMessage.Orders[0].Purpose;
                    order.Type = OrderType.StandingOrder;
                    // The first execution date comes from Recurring rather than from the SEPA
                    // message, converted with DateTimeKind.Utc.
                    order.DateOfExecution = batchSepaMessage.Recurring.Execute_FirstTimeOn.ToDateTimeWithFormatYYYYMMDD(DateTimeKind.Utc);
                    int? periodLenght = batchSepaMessage.Recurring.PeriodLen;
                    // A null PeriodLen falls back to a length of 1. For example, a time unit with
                    // no length gives a cycle of every single unit.
                    order.Cycle = new StandingOrderCycle(batchSepaMessage.Recurring.TimeUnit, periodLenght.HasValue ? batchSepaMessage.Recurring.PeriodLen.Value : 1);
                    // With no LastScheduledDate, FinalExecution becomes new DateTime(), which
                    // equals DateTime.MinValue, so it matches the value pending orders carry.
                    order.FinalExecution = batchSepaMessage.Recurring.LastScheduledDate != null ? batchSepaMessage.Recurring.LastScheduledDate.ToDateTimeWithFormatYYYYMMDD(DateTimeKind.Utc) : new DateTime(); 
                    batchResultItems.Add(order);
                }
            }
            return batchResultItems;
        }

        /// <summary>
        /// Templates take their recipient, purpose, amount and currency from the first order of
        /// each message; messages without orders are skipped as above.
        /// </summary>
        private IList<IBatchJobResultItem> GetRemittanceTemplateInformationFromJob(BankContact bankContact, Account account, BACBatchTransactionOrders batch)
        {
            var batchResultItems = new List<IBatchJobResultItem>();
            foreach (BACBatchSepaMessage batchSepaMessage in batch.Orders)
            {
                if ((batchSepaMessage.SepaMessage.Orders != null) && (batchSepaMessage.SepaMessage.Orders.Count > 0))
                {
                    RemittanceTemplate template = new RemittanceTemplate();
                    template.BackendId = batchSepaMessage.OrderID;
                    template.BankContactId = bankContact.Id.Value;
                    template.RemitterAccountId = account.Id.Value;
                    // The template name is the first order's InstrId.
                    template.Name = batchSepaMessage.SepaMessage.Orders[0].InstrId;
                    template.RecipientName = batchSepaMessage.SepaMessage.Orders[0].ToAccount.NameEins;
                    template.RecipientIban = batchSepaMessage.SepaMessage.Orders[0].ToAccount.IBAN;
                    template.IntendedUse = batchSepaMessage.SepaMessage.Orders[0].Purpose;
                    template.Amount = batchSepaMessage.SepaMessage.Orders[0].Amount;
                    template.Currency = new Currency(batchSepaMessage.SepaMessage.Orders[0].CurrencyCode);
                    batchResultItems.Add(template);
                }
            }
            return batchResultItems;
        }

        private IList<IBatchJobResultItem> GetPortfolioInformationFromBatchJob(Account backendAccount, BACBatchTransactionPortfolio portfolioBatchTransaction)
        {
            // Changes the caller's account in place: it is marked as a depot and its Saldo becomes
            // the statement's final value, even if the statement has no entries.
            backendAccount.Characteristics.Type = AccountType.Depot;
            backendAccount.Saldo = portfolioBatchTransaction.StatementOfHoldings.FinalValueAmount;

            var batchResultItems = new List<IBatchJobResultItem>();
            foreach (BACSwiftStatementOfHoldingsEntry holdingsEntry in portfolioBatchTransaction.StatementOfHoldings.StatementOfHoldingsEntries)
            {
                var clientHoldingsEntry = new HoldingsEntry();
                clientHoldingsEntry.AccountId = backendAccount.Id.Value;
                clientHoldingsEntry.Wkn = holdingsEntry.WKN;
                clientHoldingsEntry.Isin = holdingsEntry.ISIN;
                clientHoldingsEntry.Name = holdingsEntry.IdentificationOfSecurities;
                clientHoldingsEntry.DateOfPrice = holdingsEntry.DateOfPrice;
                clientHoldingsEntry.PricePerUnit = holdingsEntry.PricePerUnitAmount;
                clientHoldingsEntry.Quantity = holdingsEntry.SecuritiesQuantity;
                // For entries quoted in percent, PricePerUnit is not a money amount, so the
                // currency comes from ValueCurrencyCode; otherwise it comes from the price's own
                // currency code.
                if (holdingsEntry.IsQuotedInPercent())
                {
                    clientHoldingsEntry.IsQuotedInPercent = true;
                    clientHoldingsEntry.Currency = new Currency(holdingsEntry.ValueCurrencyCode);
                }
                else
                {
                    clientHoldingsEntry.IsQuotedInPercent = false;
                    clientHoldingsEntry.Currency = new Currency(holdingsEntry.PricePerUnitCurrencyCode);
                }
                batchResultItems.Add(clientHoldingsEntry);
            }
            return batchResultItems;
        }

        /// <summary>
        /// Liefert die IBANs der Empfängerkonten ohne die eigene IBAN
        /// </summary>
        private IList<string> GetCreditedToAccounts(BACBatchTransactionPayeeAcct payeeAcct)
        {
            var list = new List<string>();

            // Each payee IBAN is kept unless it equals the batch account's own IBAN, and
            // duplicates among payees stay in the list.
            foreach (BACBatchPayeeAcct pacct in payeeAcct.PayeeAccts)
            {
                // The own IBAN is the same in every pass, since it is read from payeeAcct and not
                // from pacct.
                var mAccount = payeeAcct.BatchAccount.Account;
                string myIban = mAccount.IBAN;

                // When the own IBAN is null, every payee IBAN is kept. The comparison is exact and
                // case-sensitive.
                if (myIban == null || !myIban.Equals(pacct.IBAN))
                    list.Add(pacct.IBAN);
            }

            return list;
        }

        /// <summary>
        /// Prefers accountNumber when it has at least 22 characters, then accountIBAN under the
        /// same test, and otherwise returns accountNumber even if it is short, empty or null. For
        /// example, a 10-character number with a 22-character IBAN returns the IBAN, while two
        /// 10-character values return the number.
        /// </summary>
        private string ToSepaIBAN(string accountNumber, string accountIBAN)
        {
            if (!(string.IsNullOrEmpty(accountNumber)) && accountNumber.Length >= 22)
                return accountNumber;
            else if (!string.IsNullOrEmpty(accountIBAN) && accountIBAN.Length >= 22)
                return accountIBAN;
            else
                return accountNumber;
        }
    }
}
