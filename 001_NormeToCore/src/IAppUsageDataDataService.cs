/*
 * Keeps a single AppUsageData record, with a get-or-create read.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IAppUsageDataDataService
	{
		void Initialize();

		Task<AppUsageData> GetOrCreateAppUsageData();

		Task InsertOrReplace(AppUsageData data);
	}
}
