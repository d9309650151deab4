/*
 * Keeps per-account view configurations in the database through an injected database service, and
 * wraps each storage failure in an UnexpectedDatabaseException that carries the original error.
 * Initialize prepares the AccountViewConfig table; the other methods read, insert, replace or
 * delete its rows.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Threading.Tasks;

	public class AccountViewConfigDataService : IAccountViewConfigDataService
	{
		#region fields

		private readonly IDatabaseService _databaseService;

		#endregion

		#region constructors

		public AccountViewConfigDataService(IDatabaseService databaseService)
		{
			this._databaseService = databaseService;
		}

		#endregion

		#region methods

		public void Initialize() => this._databaseService.InitializeTable<AccountViewConfig>();

		public async Task<AccountViewConfig> GetOrCreateAccountViewConfig(Account account)
		{
			if (account == null) throw new ArgumentNullException("account");
			if (account.Id == null) throw new ArgumentException("The account's Id must have a value");

			// The argument checks above sit outside this try, so their exceptions reach the caller
			// unwrapped.
			try
			{
				var accountViewConfig = await this._databaseService.Get<AccountViewConfig>(account.Id.Value).ConfigureAwait(false);

				// With no stored row, a config is built from the account and saved, so the first
				// call creates it and later calls read it back.
				if (accountViewConfig == null)
				{
					accountViewConfig = new AccountViewConfig(account);
					await this._databaseService.InsertOrReplace(accountViewConfig).ConfigureAwait(false);
				}

				return accountViewConfig;
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to get or create account view-config for account-id '{account.Id.Value}'", ex);
			}
		}

		/// <summary>
		/// Only forwards to UpdateAccountViewConfigs, so every field of each config is written, not
		/// just the weight.
		/// </summary>
		public async Task SaveUpdatedWeightFromAccountViewConfigs(IList<AccountViewConfig> accountViewConfigs) => await this.UpdateAccountViewConfigs(accountViewConfigs).ConfigureAwait(false);

		public async Task UpdateAccountViewConfigs(IList<AccountViewConfig> accountViewConfigs)
		{
			try
			{
				await this._databaseService.InsertOrReplaceAll(accountViewConfigs).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to update {accountViewConfigs.Count} account view-configs", ex);
			}
		}

		public async Task RemoveAccountViewConfig(Int32 accountId)
		{
			try
			{
				// Removes every config whose AccountId matches, not just one.
				var accountViewConfigsToDelete = await this._databaseService.GetAll<AccountViewConfig>(avc => avc.AccountId == accountId).ConfigureAwait(false);

				await this._databaseService.DeleteAll(accountViewConfigsToDelete).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to delete account-view-configs for account with id '{accountId}'", ex);
			}
		}

		#endregion
	}
}
