/*
 * Stores InfoText entries: update or remove whole lists, fetch all, fetch one by backend id, or
 * count them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IInfoTextDataService
	{
		void Initialize();

		Task RemoveInfoTexts(IList<InfoText> outdatedList);

		Task UpdateInfoTexts(IList<InfoText> infoTexts);

		Task<IList<InfoText>> GetInfoTexts();

		Task<InfoText> GetInfoText(string backendId);

		Task<int> CountInfoTexts();
	}
}
