/*
 * Keeps the stored set of Card records in step with callers through an injected database service,
 * passing a source path, method name and fixed number with each call. UpdateCards swaps the whole
 * table: it reads every stored card, deletes them when there are any, then writes the given list.
 * RemoveCards deletes only the cards of one bank contact.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class CardManagementDataService : ICardManagementDataService
    {
        private const string c_sourceFile = "/Users/builder/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/CardManamgementDataService.cs";

        private readonly IDatabaseService m_databaseService;

        public CardManagementDataService(IDatabaseService databaseService)
        {
            m_databaseService = databaseService;
        }

        public void Initialize()
        {
            m_databaseService.InitializeTable<Card>(c_sourceFile, nameof(Initialize), 28);
        }

        public async Task<IList<Card>> GetCards()
        {
            return await m_databaseService.GetAll<Card>(filter: null, c_sourceFile, nameof(GetCards), 33).ConfigureAwait(false);
        }

        public async Task UpdateCards(IList<Card> cards)
        {
            // With no filter this reads every card, so the delete below clears the table before
            // the new list is written.
            var existingCards = await m_databaseService.GetAll<Card>(filter: null, c_sourceFile, nameof(UpdateCards), 39).ConfigureAwait(false);

            // A null or empty result skips the delete and goes straight to the write.
            if (existingCards != null && existingCards.Count > 0)
            {
                await m_databaseService.DeleteAll(existingCards, c_sourceFile, nameof(UpdateCards), 42);
            }

            await m_databaseService.InsertOrReplaceAll(cards, c_sourceFile, nameof(UpdateCards), 44).ConfigureAwait(false);
        }

        public async Task RemoveCards(int bankContactId)
        {
            try
            {
                var existingCards = await m_databaseService.GetAll<Card>(card => card.BankContactId == bankContactId, c_sourceFile, nameof(RemoveCards), 51).ConfigureAwait(false);

                await m_databaseService.DeleteAll(existingCards, c_sourceFile, nameof(RemoveCards), 52).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // The bank-contact id goes into the message and the original exception is kept as
                // the inner exception, so callers see one exception type for any failure in the
                // read or the delete.
                throw new UnexpectedDatabaseException(string.Format("Failed to remove Cards for bank-contact with id '{0}'", bankContactId), e);
            }
        }
    }
}
