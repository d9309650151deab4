/*
 * Appends XKOLB orders as transactions to the first account of a batch job. Mobile and
 * instant-payment-cost orders are added whenever that account has a transaction list. A telephone
 * banking status order is added only for active or blocked setup, and a cards order only when the
 * resolved bank contact id matches the caller's.
 */
namespace NormeTo.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DDBAC.Net;

    public partial class DDBACXKOLBService : IDDBACXKOLBService 
    {
        public async Task AddXKOLBOrderToBatchJob(BACBatchJob batchJob, string mTAN, int bankContactId)
        {
            ArgAssertion.AssertArgumentIsNotNull(batchJob, nameof(batchJob));

            // A missing or empty account list leaves the job unchanged; later accounts never
            // receive orders.
            if (batchJob.Accounts == null || batchJob.Accounts.Count == 0)
            {
                return;
            }

            var batchAccount = batchJob.Accounts[0];

            if (batchAccount.Transactions == null)
            {
                return;
            }

            batchAccount.Transactions.Add(new BACBatchTransaction(
                    await CreateXKOLBMobileOrder().ConfigureAwait(false), batchAccount, "xkolb_mobile"));

            batchAccount.Transactions.Add(new BACBatchTransaction(
                    await CreateXKOLBGetInstantPaymentCostOrder().ConfigureAwait(false), batchAccount, "xkolb_ipcost"));

            var status = await _telephoneBankingRelatedDataDataService.GetTelephoneBankingSetupStatus();

            if (status == TelephoneBankingSetupStatus.Active || status == TelephoneBankingSetupStatus.Blocked)
            {
                // The status order is the only one built with the mTAN.
                batchAccount.Transactions.Add(new BACBatchTransaction(
                    await CreateXKOLBTelephoneBankingStatusOrder(mTAN).ConfigureAwait(false), batchAccount, "xkolb_tb_status"));
            }

            IList<Card> cards = await _cardManagementDataService.GetCards();
            CardRelatedData cardRelatedData = await _cardRelatedDataDataService.GetCardRelatedData().ConfigureAwait(false);

            bool isUserHasNoCards = cardRelatedData != null && cardRelatedData.IsUserHasNoCards;
            // -1 remains when neither card-related data nor the card list yields a contact id.
            int currentBankContactId = -1;

            // The no-cards flag takes its contact id from card-related data instead of the first
            // card.
            if (isUserHasNoCards)
            {
                currentBankContactId = cardRelatedData.BankContactId;
            }
            else if (cards != null && cards.Count != 0)
            {
                currentBankContactId = cards.FirstOrDefault().BankContactId;
            }

            // With a first card whose contact id is 7, a bankContactId of 7 adds the card order
            // and 8 does not.
            if ((cards != null || isUserHasNoCards) && currentBankContactId == bankContactId)
            {
                batchAccount.Transactions.Add(new BACBatchTransaction(
                    await CreateXKOLBCardsOrder(), batchAccount, "xkolb_card"));
            }
        }
    }
}
