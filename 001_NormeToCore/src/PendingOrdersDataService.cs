using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace NormeTo.Core
{
    /// <summary>
    /// Every storage failure is rethrown as UnexpectedDatabaseException, with the original
    /// exception kept as the inner exception.
    /// </summary>
    public class PendingOrdersDataService : IPendingOrdersDataService
    {
        // MARK: - Private Variables

        private readonly IDatabaseService databaseService;

        // MARK: - Constructor

        public PendingOrdersDataService(IDatabaseService databaseService)
        {
            this.databaseService = databaseService;
        }

        // MARK: - Methods

        /// <summary>
        /// Initializes the underlying database/storage service.
        /// </summary>
        public void Initialize()
        {
            this.databaseService.InitializeTable<PendingOrder>();
        }

        /// <summary>
        /// Replaces all pending orders for a specific bank-contact id with the specified pending orders.
        /// </summary>
        /// <param name="bankContact">The bank contact whose pending orders to update.</param>
        /// <param name="pendingOrders">The pending orders.</param>
        /// <exception cref="UnexpectedDatabaseException">Failed to update pending orders in database.</exception>
        public async Task ReplaceAllPendingOrdersForBankContact(BankContact bankContact,
            [NotNull] IList<PendingOrder> pendingOrders)
        {
            // These checks sit outside the try, so null arguments surface as they are rather than
            // as UnexpectedDatabaseException.
            ArgAssertion.AssertArgumentIsNotNull(bankContact, nameof(bankContact));
            ArgAssertion.AssertArgumentIsNotNull(pendingOrders, nameof(pendingOrders));

            try
            {
                // Get all pending orders for given bank contact.
                var existingPendingOrders = await this.databaseService.GetAll<PendingOrder>(
                        entry => entry.BankContactId == bankContact.Id.Value)
                    .ConfigureAwait(false);

                // Reuse the ids of existing entries with a matching backend id; the
                // remaining existing entries are removed.
                if (existingPendingOrders.Count > 0)
                {
                    // Each incoming order takes the primary key of the stored entry with the same
                    // BackendId, so the InsertOrReplaceAll call below overwrites that row instead
                    // of adding a second one. This mutates the caller's objects.
                    foreach (var pendingOrder in pendingOrders)
                    {
                        var matchingEntry = existingPendingOrders.FirstOrDefault(
                            entry => entry.BackendId == pendingOrder.BackendId);
                        if (matchingEntry == null) continue;

                        // Removing the match means each stored id is handed out at most once. If
                        // two incoming orders share a BackendId, only the first gets the stored
                        // id. Whatever is left afterwards is exactly the set of rows to delete.
                        existingPendingOrders.Remove(matchingEntry);
                        pendingOrder.Id = matchingEntry.Id;
                    }

                    // Remove existing pending orders for bank contact and add new ones.
                    if (existingPendingOrders.Count > 0)
                    {
                        // When pendingOrders is empty, nothing is matched and every stored order
                        // for the contact is deleted.
                        await
                            this.databaseService.DeleteAll(existingPendingOrders)
                                .ConfigureAwait(false);
                    }
                }

                // With no stored orders for the contact, the incoming orders are written with the
                // ids they already carry.
                await
                    this.databaseService.InsertOrReplaceAll(pendingOrders)
                        .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException(
                    "Failed to replace all pending orders in database.",
                    ex);
            }
        }

        /// <summary>
        /// Gets all pending orders of the specified <see cref="OrderType"/>.
        /// </summary>
        /// <param name="orderType">Type of the order.</param>
        /// <returns>The matching pending orders.</returns>
        /// <exception cref="UnexpectedDatabaseException">Failed to retrieve pending orders from database.</exception>
        public async Task<IList<PendingOrder>> GetPendingOrders(OrderType orderType)
        {
            try
            {
                // Both sides are cast to int, so the filter compares the enum's underlying values.
                return
                    await
                        this.databaseService.GetAll<PendingOrder>(order => (int)order.Type == (int)orderType)
                            .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException(
                    "Failed to retrieve pending orders from database.",
                    ex);
            }
        }

        /// <summary>
        /// Gets a specific pending order by the specified primary key id.
        /// </summary>
        /// <param name="pendingOrderId">The pending order id.</param>
        /// <returns>The pending order.</returns>
        /// <exception cref="UnexpectedDatabaseException">Failed to get the pending order from database.</exception>
        public async Task<PendingOrder> GetPendingOrder(int pendingOrderId)
        {
            try
            { 
                return await this.databaseService.Get<PendingOrder>(pendingOrderId)
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException(
                    $"Failed to get pending order with id '{pendingOrderId}'",
                    ex);
            }
        }

        /// <summary>
        /// Removes all pending orders for the specified bank-contact primary key id.
        /// </summary>
        /// <param name="bankContactId">The bank contact id.</param>
        /// <exception cref="UnexpectedDatabaseException">Failed to delete the pending orders from database.</exception>
        public async Task RemovePendingOrders(int bankContactId)
        {
            try
            {
                var matchingPendingOrders =
                    await this.databaseService.GetAll<PendingOrder>(
                            order => order.BankContactId == bankContactId);

                // DeleteAll is still called when the contact has no pending orders, with an empty
                // list.
                await this.databaseService.DeleteAll(matchingPendingOrders)
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException(
                    $"Failed to delete pending orders for bank-contact with id '{bankContactId}'",
                    ex);
            }
        }
    }
}
