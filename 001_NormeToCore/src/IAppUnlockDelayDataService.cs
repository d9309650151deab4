/*
 * Stores one AppUnlockDelay record, which can be read, updated or removed.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;
	
	public interface IAppUnlockDelayDataService
	{
		void Initialize();

		Task<AppUnlockDelay> GetAppUnlockDelay();

		Task UpdateAppUnlockDelay(AppUnlockDelay appUnlockDelay);

		Task RemoveAppUnlockDelay();
	}
}
