using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Card related data data service.
	/// </summary>
	public class CardRelatedDataDataService : ICardRelatedDataDataService
	{
		#region Instance Variables

		/// <summary>
		/// Database Service
		/// </summary>
		private readonly IDatabaseService databaseService;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CardRelatedDataDataService"/> data service.
		/// </summary>
		/// <param name="databaseService">Database service.</param>
		public CardRelatedDataDataService (IDatabaseService databaseService) {
			// The service does not check this for null.
			this.databaseService = databaseService;
		}

		#endregion

		#region DataService

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public void Initialize() {
			databaseService.InitializeTable<CardRelatedData> ();
		}

		#endregion

		#region API

		/// <summary>
		/// Insert the specified data or replace an existing data.
		/// </summary>
		/// <returns>The insert or replace.</returns>
		/// <param name="cardRelatedData">Card related data.</param>
		public async Task InsertOrReplace(CardRelatedData cardRelatedData) {
			try {
				// Wraps every failure in UnexpectedDatabaseException, so callers see one exception
				// type for database errors.
				await databaseService.InsertOrReplace(cardRelatedData).ConfigureAwait(false);
			} catch (Exception ex) {
				throw new UnexpectedDatabaseException ("Failed to insert or replace CardRelatedData.", ex);
			}
		}

		/// <summary>
		/// Gets the card related data.
		/// </summary>
		/// <returns>The card related data.</returns>
		public async Task<CardRelatedData> GetCardRelatedData() {
			// Returns the first row in whatever order GetAll yields, or the default when the table
			// is empty. Other rows are ignored.
			return (await databaseService.GetAll<CardRelatedData>(filter: null).ConfigureAwait(false)).FirstOrDefault();
		}

		/// <summary>
		/// Gets all card related data.
		/// </summary>
		/// <returns>All card related data.</returns>
		public async Task<IList<CardRelatedData>> GetAllCardRelatedData() {
			return await databaseService.GetAll<CardRelatedData>(filter: null).ConfigureAwait(false);
		}

		/// <summary>
		/// Gets the card related data.
		/// </summary>
		/// <returns>The card related data.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		public async Task<CardRelatedData> GetCardRelatedData(int bankContactId) {
			// Same as the parameterless overload, but filtered by bank contact. With several
			// matching rows, only the first is returned.
			return (await databaseService.GetAll<CardRelatedData>(data => data.BankContactId == bankContactId).ConfigureAwait(false)).FirstOrDefault();
		}

		/// <summary>
		/// Removes the card related data.
		/// </summary>
		/// <param name="bankContactId">Bank contact identifier.</param>
		public async Task RemoveCardRelatedData(int bankContactId) {
			try {
				// Deletes every row for the contact, not just the one
				// GetCardRelatedData(bankContactId) would return. Failures are rethrown with the
				// contact id.
				var CardRelatedData = await databaseService.GetAll<CardRelatedData>(data => data.BankContactId == bankContactId).ConfigureAwait(false);
				await databaseService.DeleteAll<CardRelatedData>(CardRelatedData).ConfigureAwait(false);
			} catch (Exception ex) {
				throw new UnexpectedDatabaseException ($"Failed to remove CardRelatedData for bank-contact with id '{bankContactId}'", ex);
			}
		}

		#endregion
	}
}
