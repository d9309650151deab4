using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        #region Public methods

        /// <summary>
        /// Sorts batch results by type and applies instant-payment costs and cash permissions to
        /// the returned accounts. It then saves each kind and publishes its update message. Pending
        /// orders and templates are replaced for the whole bank contact.
        /// </summary>
        public async Task UpdateWaitingForResponseFlagOfAccountsAndSaveResults(IList<IBatchJobResultItem> resultItems, BankContact bankContact)
        {
            IList<Account> allAccounts = new List<Account>();
            IList<AccountMovement> allAccountMovements = new List<AccountMovement>();
            IList<PendingOrder> allPendingOrders = new List<PendingOrder>();
            IList<RemittanceTemplate> allRemittanceTemplates = new List<RemittanceTemplate>();
            IList<HoldingsEntry> allHoldingsEntries = new List<HoldingsEntry>();
            IList<UnreadPostDocumentsCount> allOpenCounts = new List<UnreadPostDocumentsCount>();
            var instantPaymentCostInfos = new List<InstantPaymentCostInfo>();
            var cashPayoutIbans = new HashSet<string>();
            var cashPaymentIbans = new HashSet<string>();

            foreach (Account account in resultItems.OfType<Account>())
            {
                allAccounts.Add(account);
            }

            foreach (AccountMovement accountMovement in resultItems.OfType<AccountMovement>())
            {
                allAccountMovements.Add(accountMovement);
            }

            foreach (PendingOrder pendingOrder in resultItems.OfType<PendingOrder>())
            {
                allPendingOrders.Add(pendingOrder);
            }

            foreach (RemittanceTemplate remittanceTemplate in resultItems.OfType<RemittanceTemplate>())
            {
                // Only templates are de-duplicated (by Equals). Every other kind is kept as it
                // arrives.
                if (!allRemittanceTemplates.Contains(remittanceTemplate))
                    allRemittanceTemplates.Add(remittanceTemplate);
            }

            foreach (HoldingsEntry holdingsEntry in resultItems.OfType<HoldingsEntry>())
            {
                allHoldingsEntries.Add(holdingsEntry);
            }

            foreach (UnreadPostDocumentsCount openCount in resultItems.OfType<UnreadPostDocumentsCount>())
            {
                allOpenCounts.Add(openCount);
            }

            foreach (InstantPaymentCostInfo instantPaymentCostInfo in resultItems.OfType<InstantPaymentCostInfo>())
            {
                instantPaymentCostInfos.Add(instantPaymentCostInfo);
            }

            foreach (var info in resultItems.OfType<CashPermissionsInfo>())
            {
                if (info.PayoutIbans != null)
                    foreach (var iban in info.PayoutIbans)
                        cashPayoutIbans.Add(iban);
                if (info.PaymentIbans != null)
                    foreach (var iban in info.PaymentIbans)
                        cashPaymentIbans.Add(iban);
            }

            // Update instant payment info
            foreach (var info in instantPaymentCostInfos) {
                // An info applies only to a returned account matching number, bank contact and
                // currency. Unmatched infos are dropped, and a later info for the same account
                // overwrites an earlier one.
                var account = allAccounts.FirstOrDefault(a => a.AccountNumber == info.AccountNumber && a.BankContactId == info.BankContactId && a.Currency.Abbreviation == info.Currency);
                if (account != null) {
                    account.InstantPaymentCost = info.Cost;
                    account.InstantPaymentCostCurrency = new Currency(info.Currency);
                }
            }

            bool hasCashPermissions = false;
            // True when this batch listed any cash IBAN at all, whether or not it matches a
            // returned account.
            bool hasNewCashPermissions = cashPayoutIbans.Count + cashPaymentIbans.Count > 0;
            foreach (var account in allAccounts)
            {
                // The flags are read before they are overwritten below. This way
                // hasCashPermissions reflects the state before this batch.
                var cashPermissions = account.Characteristics.CanBeUsedForCashPayout || account.Characteristics.CanBeUsedForCashPayment;
                hasCashPermissions |= cashPermissions;
                // An account whose IBAN is absent from both sets loses the permission. A batch
                // without any CashPermissionsInfo therefore clears both flags on every returned
                // account.
                account.Characteristics.CanBeUsedForCashPayout = cashPayoutIbans.Contains(account.Iban);
                account.Characteristics.CanBeUsedForCashPayment = cashPaymentIbans.Contains(account.Iban);
            }

            await accountDataService.UpdateAccounts(allAccounts).ConfigureAwait(false);

            messenger.Publish<UpdateFinancesMessage>(new UpdateFinancesMessage(this));

            await accountMovementDataService.UpdateAccountMovements(allAccountMovements).ConfigureAwait(false);

            messenger.Publish<UpdateMovementsMessage>(new UpdateMovementsMessage(this));

            await holdingsEntriesDataService.ReplaceAllHoldingsEntriesForAccounts(allAccounts, allHoldingsEntries).ConfigureAwait(false);
            messenger.Publish<UpdateHoldingsEntriesMessage>(new UpdateHoldingsEntriesMessage(this));

            // a job for some of the contact's accounts keeps the orders and templates of its other accounts
            foreach (OrderType orderType in System.Enum.GetValues(typeof(OrderType)))
                foreach (var kept in (await pendingOrdersDataService.GetPendingOrders(orderType).ConfigureAwait(false)).Where(o => o.BankContactId == bankContact.Id && !allAccounts.Any(a => a.Id == o.RemitterAccountId)))
                    allPendingOrders.Add(kept);
            foreach (var kept in (await remittanceTemplateDataService.GetTemplates().ConfigureAwait(false)).Where(t => t.BankContactId == bankContact.Id && !allAccounts.Any(a => a.Id == t.RemitterAccountId)))
                allRemittanceTemplates.Add(kept);

            await pendingOrdersDataService.ReplaceAllPendingOrdersForBankContact(bankContact, allPendingOrders).ConfigureAwait(false);
            messenger.Publish<UpdatePendingOrdersMessage>(new UpdatePendingOrdersMessage(this));

            await remittanceTemplateDataService.ReplaceAllRemittanceTemplatesForBankContact(bankContact, allRemittanceTemplates).ConfigureAwait(false);
            messenger.Publish<UpdateTemplatesMessage>(new UpdateTemplatesMessage(this));

            // Compares "any returned account had a permission before" with "the batch listed any
            // IBAN". For example, no prior permissions plus one unmatched payout IBAN still
            // publishes the message.
            if (hasCashPermissions != hasNewCashPermissions)
                messenger.Publish<CashAccountPermissionsChangedMessage>(new CashAccountPermissionsChangedMessage(this));

            // Save bank contact's unread post document count
            var totalUnreadPostDocumentsCount = allOpenCounts.Sum((unread) => unread.NumberOfUnreadPostDocuments);
            // The count is written only when the batch carried at least one count. A batch without
            // counts keeps the stored value instead of writing 0.
            if (allOpenCounts.Count > 0)
                await unreadPostDocumentsDataService.SetNumberOfUnreadPostDocuments(totalUnreadPostDocumentsCount, bankContact.Id.Value).ConfigureAwait(false);
        }

        #endregion
    }
}
