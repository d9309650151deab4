/*
 * Stores CardRelatedData per bank contact; besides per-contact get, insert-or-replace and removal,
 * one overload of GetCardRelatedData takes no id.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface ICardRelatedDataDataService
	{
		void Initialize();

		Task<CardRelatedData> GetCardRelatedData();

		Task<IList<CardRelatedData>> GetAllCardRelatedData();

		Task<CardRelatedData> GetCardRelatedData(int bankContactId);

		Task InsertOrReplace(CardRelatedData cardRelatedData);
    
		Task RemoveCardRelatedData(int bankContactId);
	}
}
