/*
 * Keeps one telephone-banking one-time-password parameters record in a table reached through the
 * injected database service. Adding first deletes every stored row and then inserts the new one,
 * so an add replaces whatever was stored. Reading returns the first stored row or null. Removal
 * deletes only the rows for one bank contact id and wraps any failure in
 * UnexpectedDatabaseException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class TelephoneBankingOneTimePasswordParametersDataService : ITelephoneBankingOneTimePasswordParametersDataService
	{
		// Services

		readonly IDatabaseService databaseService;

		// Constructors

		public TelephoneBankingOneTimePasswordParametersDataService(IDatabaseService databaseService)
		{
			this.databaseService = databaseService;
		}

		// Operations

		public void Initialize()
		{
			this.databaseService.InitializeTable<TelephoneBankingOneTimePasswordParameters>();
		}

		public async Task AddTelephoneBankingOneTimePasswordParameters(TelephoneBankingOneTimePasswordParameters telephoneBankingOneTimePasswordParameters)
		{
			// Unlike removal, failures in this method are not wrapped, so they reach the caller as
			// thrown.
			IList<TelephoneBankingOneTimePasswordParameters> telephoneBankingOneTimePasswordParametersList = await this.databaseService.GetAll<TelephoneBankingOneTimePasswordParameters>().ConfigureAwait(false);

			if ((telephoneBankingOneTimePasswordParametersList != null) && (telephoneBankingOneTimePasswordParametersList.Count > 0))
			{
				// Clearing all rows before the insert lets a later read find the new parameters
				// rather than an older row; a null or empty list skips the delete.
				await this.databaseService.DeleteAll<TelephoneBankingOneTimePasswordParameters>(telephoneBankingOneTimePasswordParametersList).ConfigureAwait(false);
			}

			await this.databaseService.InsertOrReplace<TelephoneBankingOneTimePasswordParameters>(telephoneBankingOneTimePasswordParameters).ConfigureAwait(false);
		}

		public async Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters()
		{
			IList<TelephoneBankingOneTimePasswordParameters> telephoneBankingOneTimePasswordParametersList = await this.databaseService.GetAll<TelephoneBankingOneTimePasswordParameters>().ConfigureAwait(false);

			// Both a null list and an empty one yield null.
			return (telephoneBankingOneTimePasswordParametersList != null) ? telephoneBankingOneTimePasswordParametersList.FirstOrDefault() : null;
		}

		public async Task RemoveTelephoneBankingOneTimePasswordParameters(int bankContactId)
		{
			try
			{
				// The filter fetches only rows for this bank contact, so other contacts'
				// parameters stay; with no match nothing is deleted.
				IList<TelephoneBankingOneTimePasswordParameters> telephoneBankingOneTimePasswordParametersList = await this.databaseService.GetAll<TelephoneBankingOneTimePasswordParameters>(oneTimePasswordParameter => oneTimePasswordParameter.BankContactId == bankContactId).ConfigureAwait(false);

				if ((telephoneBankingOneTimePasswordParametersList != null) && (telephoneBankingOneTimePasswordParametersList.Count > 0))
				{
					await this.databaseService.DeleteAll<TelephoneBankingOneTimePasswordParameters>(telephoneBankingOneTimePasswordParametersList).ConfigureAwait(false);
				}
			}
			catch (Exception exception)
			{
				// The caught exception stays as the inner exception, and the message carries the
				// bank contact id.
				throw new UnexpectedDatabaseException(string.Format("Failed to remove Telephone Banking OneTimePassword Parameters for bank-contact with id '{0}'", bankContactId), exception);
			}
		}
	}
}
