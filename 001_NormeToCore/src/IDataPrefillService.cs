/*
 * Declares one asynchronous, parameterless operation that updates prefilled data.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IDataPrefillService
	{
		Task UpdatePrefilledData();
	}
}
