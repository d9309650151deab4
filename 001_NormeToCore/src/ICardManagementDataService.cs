namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	/// <summary>
	/// Data service to provide access to Cards for card management from the local database.
	/// </summary>
	public interface ICardManagementDataService
	{
		/// <summary>
		/// Only RemoveCards is scoped to one bankContactId; GetCards and UpdateCards act on whole
		/// lists.
		/// </summary>
		void Initialize();

		/// <summary>
		/// Gets the cards.
		/// </summary>
		/// <returns>The cards.</returns>
		Task<IList<Card>> GetCards();

		/// <summary>
		/// Updates the cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="cards">Cards.</param>
		Task UpdateCards(IList<Card> cards);

		/// <summary>
		/// Removes the cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		Task RemoveCards(int bankContactId);
	}
}
