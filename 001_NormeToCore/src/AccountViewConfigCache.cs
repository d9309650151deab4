/*
 * Caches the account id and visibility flag for each bank contact id and account number pair. Get
 * checks the dictionary first; on a miss, FallbackCache looks up the account and then its view
 * config, and Get stores the result. An unknown account is stored as a pair of nulls, so later
 * calls for it return nulls without querying again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class AccountViewConfigCache : IAccountViewConfigCache
	{
		/// <summary>
		/// Tuple keys compare by value, so a fresh tuple with the same contact id and account
		/// number finds the existing entry.
		/// </summary>
		private readonly Dictionary<Tuple<int, string>, CacheValues> AccountViewConfigDictionary;
		private readonly IAccountDataService _accountDataService;
		private readonly IAccountViewConfigDataService _accountViewConfigDataService;

		public AccountViewConfigCache(IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService)
		{
			AccountViewConfigDictionary = new Dictionary<Tuple<int, string>, CacheValues>();
			_accountDataService = accountDataService;
			_accountViewConfigDataService = accountViewConfigDataService;
		}

		public async Task<Tuple<int?, bool?>> Get(int bankConctactId, string accountNumber)
		{
			var accountViewConfigCacheValue =
				this.AccountViewConfigDictionary.TryGetValue(new Tuple<int, string>(bankConctactId, accountNumber), out CacheValues values)
					? values // Cache hit
					: await this.FallbackCache(bankConctactId, accountNumber); // Cache Miss

			// This runs on hits too, rewriting the same value; on a miss it is the only place the
			// loaded result enters the cache.
			this.AccountViewConfigDictionary[new Tuple<int, string>(bankConctactId, accountNumber)] = accountViewConfigCacheValue;
			return new Tuple<int?, bool?>(accountViewConfigCacheValue.AccountId, accountViewConfigCacheValue.IsVisible);
		}

		private struct CacheValues
		{
			public int? AccountId { get; set; }
			public bool? IsVisible { get; set; }
		}

		private async Task<CacheValues> FallbackCache(int bankConctactId, string accountNumber)
		{
			var account = await this._accountDataService.GetAccountByAccountNumber(accountNumber, bankConctactId).ConfigureAwait(false);
			// Returns nulls for both values and skips the view config lookup; Get still caches
			// this result.
			if (account == null) return new CacheValues { AccountId = null, IsVisible = null };
			var accountViewConfig = await this._accountViewConfigDataService.GetOrCreateAccountViewConfig(account).ConfigureAwait(false);
			// IsVisible comes from the view config while AccountId comes from the account found by
			// number and contact id.
			return new CacheValues { AccountId = account.Id, IsVisible = accountViewConfig.IsVisible };
		}
	}
}
