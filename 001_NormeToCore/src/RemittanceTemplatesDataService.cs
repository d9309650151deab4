/*
 * Stores and reads remittance templates through an injected database service, and wraps every
 * database failure in UnexpectedDatabaseException with the original error kept as its inner
 * exception. Initialize hands table setup for the template type to the database service. Templates
 * belong to a bank contact through BankContactId. Replacing a contact's templates first deletes
 * that contact's current rows and then inserts or replaces the new list, while removing deletes
 * them without inserting anything. Lookups work by id or by value equality against every stored
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class RemittanceTemplatesDataService : IRemittanceTemplatesDataService
    {
        private readonly IDatabaseService databaseService;

        public RemittanceTemplatesDataService(IDatabaseService databaseService)
        {
            this.databaseService = databaseService;
        }

        public void Initialize()
        {
            databaseService.InitializeTable<RemittanceTemplate>();
        }

        public async Task<IList<RemittanceTemplate>> GetTemplates()
        {
            try
            {
                return await databaseService.GetAll<RemittanceTemplate>().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to retrieve all remittance-templates from database.", ex);
            }
        }

        public async Task<RemittanceTemplate> GetTemplateById(int templateId)
        {
            try
            {
                return await databaseService.Get<RemittanceTemplate>(templateId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get template with id '{templateId}'", ex);
            }
        }

        /// <summary>
        /// Loads every stored template and filters them in memory with Equals, so the work grows
        /// with the table size. It returns null both when nothing matches and when more than one
        /// row matches, and logs a warning only in the second case, so callers can't tell the two
        /// apart from the result alone.
        /// </summary>
        public async Task<RemittanceTemplate> GetDatabaseInstanceForTemplate(RemittanceTemplate template)
        {
            try
            {
                IList<RemittanceTemplate> foundTemplates = (await databaseService.GetAll<RemittanceTemplate>())
                    .Where(entry => entry.Equals(template)).ToList();

                if (foundTemplates.Count == 0)
                    return null;

                if (foundTemplates.Count > 1)
                {
                    Mvx.TaggedWarning("DATABASE", "Multiple database-objects equal to the given template have been found!");
                    return null;
                }

                return foundTemplates[0];
            } 
            catch (Exception ex)
            {
                // The template argument may be null here, so the message falls back to "Unknown"
                // rather than reading Name.
                string templateName = template != null ? template.Name : "Unknown";
                throw new UnexpectedDatabaseException($"Failed to get a database-instance for the given template '{templateName}'", ex);
            }
        }

        public async Task ReplaceAllRemittanceTemplatesForBankContact(BankContact bankContact, IList<RemittanceTemplate> templates)
        {
            if (bankContact == null)
                throw new ArgumentNullException(nameof(bankContact));

            if (templates == null)
                throw new ArgumentNullException(nameof(templates));

            // Id is nullable and its Value is read in the filter below, so a contact without an Id
            // is rejected before any database work starts.
            if (bankContact.Id == null)
                throw new ArgumentException($"The Id of the {nameof(bankContact)}-parameter must have a value");

            try
            {
                IList<RemittanceTemplate> existingTemplatesForContact = await databaseService.GetAll<RemittanceTemplate>(entry => entry.BankContactId == bankContact.Id.Value)
                    .ConfigureAwait(false);

                // The delete is skipped when the contact has no stored templates. It runs before
                // the insert, so the new list is written into a slot already cleared of this
                // contact's old rows.
                if (existingTemplatesForContact.Count > 0)
                    await databaseService.DeleteAll(existingTemplatesForContact).ConfigureAwait(false);

                // The list is written as given, and BankContactId is neither set nor checked here.
                // The caller must already have assigned it for these rows to belong to this
                // contact.
                await databaseService.InsertOrReplaceAll(templates).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to replace all remittance-templates in database.", ex);
            }
        }

        /// <summary>
        /// Only inserts or replaces, and deletes nothing, so stored rows that are not in the list
        /// stay as they are.
        /// </summary>
        public async Task UpdateRemittanceTemplates(IList<RemittanceTemplate> templates)
        {
            try
            {
                await databaseService.InsertOrReplaceAll(templates).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to update {templates.Count} templates.", ex);
            }
        }

        /// <summary>
        /// Performs the same lookup and delete as the replace method, but takes a raw contact id
        /// and inserts nothing afterwards.
        /// </summary>
        public async Task RemoveRemittanceTemplates(int bankContactId)
        {
            try
            {
                IList<RemittanceTemplate> existingTemplatesForContact = await databaseService.GetAll<RemittanceTemplate>(template => template.BankContactId == bankContactId)
                    .ConfigureAwait(false);

                if (existingTemplatesForContact.Count > 0)
                    await databaseService.DeleteAll(existingTemplatesForContact).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to remove remittance-templates for bank-contact with id '{bankContactId}'", ex);
            }
        }
    }
}
