using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Replacing matches templates by guid, so a template with a new guid does not keep its name,
    /// use count or use dates. Remove and replace act on one bank contact at a time.
    /// </summary>
    public interface IRemittanceTemplatesDataService
    {
        // initializes the cache, must be called after the database has been initialized
        void Initialize();

        // gets the templates of all bank contacts
        Task<IList<RemittanceTemplate>> GetTemplates();

        // gets a template by its id.
        // needed for lookup after returning from MapView
        // and for forms with stored remittee
        Task<RemittanceTemplate> GetTemplateById(int templateId);

        // sets a template to sharedTemplate if exists
        Task<RemittanceTemplate> GetDatabaseInstanceForTemplate(RemittanceTemplate template);

        // replaces the old template list of the given bank contact
        // with a new one. If the new and the old list contain a template
        // with the same guid, the name, number of uses, last use date and 
        // creation date are kept. All other properties are updated.
        Task ReplaceAllRemittanceTemplatesForBankContact(BankContact bankContact, IList<RemittanceTemplate> templates);

        // updates the templates
        Task UpdateRemittanceTemplates(IList<RemittanceTemplate> templates);

        // removes all templates of a certain bank contact
        Task RemoveRemittanceTemplates(int bankContactId);
    }
}
