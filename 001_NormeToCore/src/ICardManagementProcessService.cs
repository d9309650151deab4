namespace NormeTo.Core
{
	using System.Threading.Tasks;

	using DDBAC.Net;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Overload resolution picks the backend path only when a challenge callback is passed.
	/// </summary>
	public interface ICardManagementProcessService
	{

		/// <summary>
		/// KeepUserAuthorised is the only read-write state here; every other member is a method.
		/// </summary>
		bool KeepUserAuthorised { get; set; }

		/// <summary>
		/// Gets all cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		Task<IList<Card>> GetCards(Func<BACContact, 
			string/*contactInfo*/, 
			BACChallengeResponseData, 
			Task<BACSecureString>> challengeResponseCallback);

		/// <summary>
		/// Gets all cards from local database (do not visit the backend).
		/// </summary>
		/// <returns>The cards.</returns>
		Task<IList<Card>> GetCards();

		Task<bool> IsUserHasNoCards();

		/// <summary>
		/// Sets the last selected card position.
		/// </summary>
		/// <returns>The last selected card position.</returns>
		/// <param name="position">Position.</param>
		Task SetLastSelectedCardPosition(int position);

		/// <summary>
		/// Gets the last selected card position.
		/// </summary>
		/// <returns>The last selected card position.</returns>
		Task<int> GetLastSelectedCardPositionOrZero();

		Task<string> GetBankContactNewCardUrl();

		Task<CardImage> GetCardImage(string imageName);

		Task<bool> IsCardManagementEnabled();

		/// <summary>
		/// Should the card management in the ad intro part be highlighted?
		/// </summary>
		/// <returns>If true, the description and the icon will be highlighted in teh activation part</returns>
		Task<bool> IsCardManagementHighlight();
	}
}
