/*
 * Stores the options a user selected for telephone banking topics through the injected database
 * service, keyed by topic id. Initialize sets up the table for that type, and the other methods
 * read, upsert and delete records. Get and add let database errors pass through as they are, while
 * both removal methods wrap them in UnexpectedDatabaseException.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;


namespace NormeTo.Core
{
	public class TelephoneBankingTopicsUserOptionsDataService : ITelephoneBankingTopicsUserOptionsDataService
	{
		private readonly IDatabaseService _databaseService;
		public TelephoneBankingTopicsUserOptionsDataService (IDatabaseService databaseService)
		{
			_databaseService = databaseService;
		}

		public void Initialize()
		{
			_databaseService.InitializeTable<UserSelectedTelephoneBankingTopicOptions>();
		}

		public async Task<UserSelectedTelephoneBankingTopicOptions> GetUserSelectedTelephoneBankingTopicOptions(string topicId)
		{
			return await _databaseService.Get<UserSelectedTelephoneBankingTopicOptions>(topicId).ConfigureAwait(false);
		}

		public async Task AddUserSelectedTelephoneBankingTopicOptions(UserSelectedTelephoneBankingTopicOptions option)
		{
			// InsertOrReplace lets adding options for a topic that already has a record overwrite
			// it instead of failing on the duplicate key.
			await _databaseService.InsertOrReplace(option).ConfigureAwait(false);
		}

		public async Task RemoveUserSelectedTelephoneBankingTopicOptions(string topicId)
		{
			try
			{
				await _databaseService.Delete<UserSelectedTelephoneBankingTopicOptions>(topicId).ConfigureAwait(false);
			}
			catch(Exception ex){
				// The original exception is kept as the inner cause, and the message carries the
				// topic id.
				throw new UnexpectedDatabaseException (string.Format ("Failed to remove User Selected options for the Topic with id '{0}'", topicId), ex);
			}
		}

		public async Task RemoveUserSelectedTelephoneBankingTopicOptionsByTopicIds(IList<string> topicIdList)
		{
			try
			{
				// A null or empty list returns before any database call, so nothing can be thrown
				// for it.
				if (topicIdList == null || topicIdList.Count == 0)
					return;
				
				await _databaseService.DeleteAll<UserSelectedTelephoneBankingTopicOptions>(topicIdList).ConfigureAwait(false);
			}
			catch(Exception ex){
				throw new UnexpectedDatabaseException (string.Format ("Failed to remove User Selected options for the Topic list with id '{0}'", topicIdList), ex);
			}
		}
	}
}
