/*
 * Per-contact lock: Register waits up to waitTimeInMs and reports success; Unregister releases it.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IBankContactSemaphoreService
	{
		Task<bool> Register(int bankContactId, int waitTimeInMs);

		Task Unregister(int bankContactId);
	}
}
