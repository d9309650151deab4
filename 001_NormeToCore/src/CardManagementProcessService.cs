/*
 * Fetches the user's cards from the backend for one qualifying bank contact, stores them locally,
 * and keeps a per-contact CardRelatedData record with a no-cards flag, the last selected card
 * position and card-management switches. GetCards with a callback first checks reachability
 * through the base class, then resolves bank contacts to credentials and queries the backend. The
 * other methods only read local data services. IsCardManagementEnabled and
 * IsCardManagementHighlight share EnsureGetFilledCardRelatedData, which picks the first stored
 * record with management enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public class CardManagementProcessService : AbstractProcessService, ICardManagementProcessService
	{
		private readonly ICardManagementBackendService _cardManagementBackendService;
		private readonly IBankContactDataService _bankContactDataService;
		private readonly ICredentialsService _credentialsService;
		private readonly ICardManagementDataService _cardManagementDataService;
		private readonly ICardRelatedDataDataService _cardRelatedDataDataService;
		private readonly ICardImageDataService _cardImageDataService;
		private bool _keepUserAuthorised;

		public bool KeepUserAuthorised
		{
			get { return _keepUserAuthorised; }
            set { _keepUserAuthorised = value; }
		}

		/// <summary>
		/// The reachability service goes only to the base class, which backs the EnsureReachability
		/// call in GetCards.
		/// </summary>
		public CardManagementProcessService(ICardManagementBackendService cardManagementBackendService, IReachabilityService reachabilityService, IBankContactDataService bankContactDataService, ICredentialsService credentialsService, ICardManagementDataService cardManamgementDataService, ICardRelatedDataDataService cardRelatedDataDataService, ICardImageDataService cardImageDataService) : base(reachabilityService)
		{
			_cardManagementBackendService = cardManagementBackendService;
			_bankContactDataService = bankContactDataService;
			_credentialsService = credentialsService;
			_cardManagementDataService = cardManamgementDataService;
			_cardRelatedDataDataService = cardRelatedDataDataService;
			_cardImageDataService = cardImageDataService;
		}

		public async Task<IList<Card>> GetCards(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			await EnsureReachability();

			// Only contacts for which IsDravavanBankContact returns true are kept; credentials are
			// looked up just for these.
			List<BankContact> bankContacts = (await _bankContactDataService.GetBankContacts(false).ConfigureAwait(false)).Where(t => t.IsDravavanBankContact()).ToList();

            IList<Credentials> credentialsForBankContacts = await _credentialsService.GetCredentialsForBankContacts(bankContacts, false).ConfigureAwait(false);
			// Having no credentials at all throws instead of returning null, so callers can tell
			// this case apart from a null backend result.
			if (credentialsForBankContacts == null || credentialsForBankContacts.Count == 0)
				throw new NoDravavanContactException();

			foreach (Credentials credentials in credentialsForBankContacts)
			{
				// A null list moves on to the next credentials. The first non-null list is stored
				// and returned, so later credentials are never queried.
				IList<Card> cards = await _cardManagementBackendService.GetCards(credentials, challengeResponseCallback).ConfigureAwait(false);
				if (cards == null)
					continue;

				await _cardManagementDataService.UpdateCards(cards).ConfigureAwait(false);

				var cardRelatedData = await _cardRelatedDataDataService.GetCardRelatedData(credentials.BankContact.Id.Value).ConfigureAwait(false);
				// A missing record is created for this contact's id, so the flag below always has
				// a record to be saved in.
				if (cardRelatedData == null)
					cardRelatedData = new CardRelatedData { BankContactId = credentials.BankContact.Id.Value };
				// An empty list (Count 0) sets the flag to true, and any returned card sets it to
				// false.
				cardRelatedData.IsUserHasNoCards = cards.Count == 0;
				await _cardRelatedDataDataService.InsertOrReplace(cardRelatedData);

				return cards;
			}

			// Reached only when the backend returned null for every credentials set.
			return null;
		}

		public async Task<IList<Card>> GetCards()
		{
			IList<Card> cards = await _cardManagementDataService.GetCards().ConfigureAwait(false);
			return cards;
		}

		public async Task<bool> IsUserHasNoCards()
		{
			// With no stored record the answer is false, not an exception.
			var cardRelatedData = await _cardRelatedDataDataService.GetCardRelatedData().ConfigureAwait(false);
            if (cardRelatedData != null)
			    return cardRelatedData.IsUserHasNoCards;
            else
                return false;
		}

		public async Task SetLastSelectedCardPosition(int position)
		{
			// The loaded record is changed only in its position and then saved whole, so its other
			// fields are written back as they were read.
			var cardRelatedData = await _cardRelatedDataDataService.GetCardRelatedData().ConfigureAwait(false);
			cardRelatedData.LastSelectedCardPosition = position;
			await _cardRelatedDataDataService.InsertOrReplace(cardRelatedData);
		}

		public async Task<int> GetLastSelectedCardPositionOrZero()
		{
			// With no stored record the position falls back to 0.
			var cardRelatedData = await _cardRelatedDataDataService.GetCardRelatedData().ConfigureAwait(false);
            if (cardRelatedData != null)
			    return cardRelatedData.LastSelectedCardPosition;
            else
                return 0;
		}

		public async Task<string> GetBankContactNewCardUrl()
		{
			IList<BankContact> bankContacts = await _bankContactDataService.GetBankContacts(false).ConfigureAwait(false);
			BankContact tspCloneBankContact = bankContacts.Where(t => t.IsDravavanBankContact()).ToList().FirstOrDefault();
            // The fixed address is used both when no matching contact exists and when
            // GetBankNewCardUrl returns null for its bank code.
            return (tspCloneBankContact != null ? BankCodeConstants.GetBankNewCardUrl(tspCloneBankContact.BankCode) : null)
				    ?? "https://www.examplebank.example/privatkunden/konten-und-karten/bezahlen-mit-karten/ec-karte";
		}

		public async Task<CardImage> GetCardImage(string imageName)
		{
			var cardImage = await _cardImageDataService.GetCardImage(imageName).ConfigureAwait(false);
			return cardImage;
		}

		public async Task<bool> IsCardManagementEnabled()
		{
			var cardRelatedData = await EnsureGetFilledCardRelatedData();
			return (cardRelatedData != null) && cardRelatedData.CardManagementEnabled;
		}

        public async Task<bool> IsCardManagementHighlight()
        {
            // Highlight is read only from a record whose CardManagementEnabled is true, so a
            // highlight set on a disabled record gives false.
            var cardRelatedData = await EnsureGetFilledCardRelatedData();
            return (cardRelatedData != null) && cardRelatedData.CardManagementHighlight;
        }

		/// <summary>
		/// Returns the first record in list order with CardManagementEnabled set, or null when the
		/// list is null, empty or has no enabled record.
		/// </summary>
		private async Task<CardRelatedData> EnsureGetFilledCardRelatedData()
		{
			IList<CardRelatedData> allCardRelatedData = await _cardRelatedDataDataService.GetAllCardRelatedData().ConfigureAwait(false);
			if (allCardRelatedData != null && allCardRelatedData.Count > 0)
			{
				foreach (CardRelatedData cardRelatedData in allCardRelatedData)
				{
					if (cardRelatedData.CardManagementEnabled)
						return cardRelatedData;
				}
			}

            return null;
		}
	}
}
