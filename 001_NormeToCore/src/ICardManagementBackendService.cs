namespace NormeTo.Core
{
	using System.Threading.Tasks;

	using DDBAC.Net;	
	using System.Collections.Generic;

	/// <summary>
	/// Service to retrieve cards for card management.
	/// </summary>
	public interface ICardManagementBackendService
	{
		/// <summary>
		/// Gets the cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="credentials">Credentials.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		Task<IList<Card>> GetCards(Credentials credentials, System.Func<BACContact, 
			string/*contactInfo*/, 
			BACChallengeResponseData, 
			Task<BACSecureString>> challengeResponseCallback);
	}
}
