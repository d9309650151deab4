/*
 * Stores and loads per-bank-contact view configuration through IDatabaseService. Configs are
 * looked up by the contact's Id and created and saved on first request. Weight and
 * account-visibility saves share one bulk insert-or-replace path, and removal queries by
 * BankContactId before deleting the matches. Database failures are rethrown as
 * UnexpectedDatabaseException with the original as inner exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class BankContactViewConfigDataService : IBankContactViewConfigDataService
    {
        private readonly IDatabaseService databaseService;

        public BankContactViewConfigDataService(IDatabaseService databaseService)
        {
            this.databaseService = databaseService;
        }

        public void Initialize()
        {
            this.databaseService.InitializeTable<BankContactViewConfig>();
        }

        public async Task<BankContactViewConfig> GetOrCreateBankContactViewConfig(BankContact bankContact)
        {
            // These argument checks sit outside the try, so they reach callers as-is rather than
            // wrapped.
            if (bankContact == null)
                throw new ArgumentNullException("bankContact");

            if (bankContact.Id == null)
                throw new ArgumentException("The bank-contact's Id must have a value");

            try
            {
                // A null result means no config is stored under this Id yet.
                BankContactViewConfig bankContactViewConfig = await this.databaseService.Get<BankContactViewConfig>(bankContact.Id.Value).ConfigureAwait(false);

                if (bankContactViewConfig == null)
                {
                    // The new config is built from the contact and persisted at once, so the
                    // returned object is already saved.
                    bankContactViewConfig = new BankContactViewConfig(bankContact);

                    await this.databaseService.InsertOrReplace<BankContactViewConfig>(bankContactViewConfig).ConfigureAwait(false);
                }

                return bankContactViewConfig;
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get or create bank-contact view-config for bank-contact-id '{bankContact.Id.Value}'", ex);
            }
        }

        /// <summary>
        /// Both save methods behave identically and write whole records, not just the named field.
        /// </summary>
        public async Task SaveUpdatedWeightFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs)
        {
            await this.UpdateBankContactViewConfigs(bankContactViewConfigs).ConfigureAwait(false);
        }

        public async Task SaveUpdatedAccountVisibilityFromBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs)
        {
            await this.UpdateBankContactViewConfigs(bankContactViewConfigs).ConfigureAwait(false);
        }

        /// <summary>
        /// This method is not async, so the catch only sees exceptions thrown while starting
        /// InsertOrReplaceAll; a fault inside the returned task reaches the awaiting caller
        /// unwrapped.
        /// </summary>
        private Task UpdateBankContactViewConfigs(IList<BankContactViewConfig> bankContactViewConfigs)
        {
            Task task = null;

            try
            {
                task = this.databaseService.InsertOrReplaceAll<BankContactViewConfig>(bankContactViewConfigs);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to update {bankContactViewConfigs.Count} bank-contact view-configs", ex);
            }

            return task;
        }

        public async Task RemoveBankContactViewConfig(int bankContactId)
        {
            try
            {
                // If no config matches, DeleteAll is still called with an empty list.
                IList<BankContactViewConfig> bankContactViewConfigs = await this.databaseService.GetAll<BankContactViewConfig>(viewConfig => viewConfig.BankContactId == bankContactId).ConfigureAwait(false);

                await this.databaseService.DeleteAll<BankContactViewConfig>(bankContactViewConfigs).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to delete view-configs for bank-contact with id '{bankContactId}'", ex);
            }
        }
    }
}
