using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MvvmCross.Platform;

namespace NormeTo.Core
{
	public class AppUsageDataDataService : IAppUsageDataDataService
	{
		#region Logging
		private const string TAG = "DB";
		#endregion
        
        private readonly IDatabaseService mDatabaseService;



        public AppUsageDataDataService(IDatabaseService databaseService)
		{
			this.mDatabaseService = databaseService;
		}

        public void Initialize()
		{
			mDatabaseService.InitializeTable<AppUsageData>();
		}

		/// <summary>
		/// Returns the AppUsageData. If none exists it gets created first.
		/// </summary>
		/// <returns>The first found or newly created <see cref="AppUsageData"/>-object.</returns>
		/// <exception cref="UnexpectedDatabaseException">Thrown if anything fails.</exception>
		public async Task<AppUsageData> GetOrCreateAppUsageData()
		{
			AppUsageData appUsageData;

			try
			{
				IList<AppUsageData> items = await mDatabaseService.GetAll<AppUsageData>().ConfigureAwait(false);

				if (items == null || items.Count == 0)
				{
					// Id 1 matches the Id InsertOrReplace forces, so later saves overwrite this
					// row.
					var appUsageDataPrototype = new AppUsageData
					{
						Id = 1
					};

					await mDatabaseService.InsertOrReplace<AppUsageData>(appUsageDataPrototype).ConfigureAwait(false);

					appUsageData = appUsageDataPrototype;
				}
				else
				{
					// With several rows, only items[0] is returned; the extras are logged and left
					// in the table.
					if (items.Count > 1)
						Mvx.TaggedWarning(TAG, "GetOrCreateAppUsageData() found {0} AppUsageData-objects. Only the first found AppUsageData is returned!", items.Count);

					appUsageData = items[0];
				}
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException("Failed to get or create AppUsageData.", ex);
			}

			return appUsageData;
		}

		/// <summary>
		/// Inserts or replace the AppUsageData in database.
		/// </summary>
		/// <param name="data">The <see cref="AppUsageData"/>-object to insert or replace.</param>
		/// <returns>A task that can be used to await the method.</returns>
		/// <exception cref="UnexpectedDatabaseException">Thrown if anything fails.</exception>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="data"/> is null.</exception>
		public async Task InsertOrReplace(AppUsageData data)
		{
			// The null check sits outside the try, so callers get ArgumentNullException rather
			// than the wrapped database exception.
			if (data == null)
				throw new ArgumentNullException("data");

			// Pinning the Id to 1 makes every save replace the same single row, so the table holds
			// one AppUsageData however often this is called.
			data.Id = 1;

			try
			{
				await mDatabaseService.InsertOrReplace<AppUsageData>(data).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException("Failed to insert or replace AppUsageData.", ex);
			}
		}
	}
}
