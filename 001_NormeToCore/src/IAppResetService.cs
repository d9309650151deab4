/*
 * A single async operation that resets the app's stored data.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IAppResetService
	{
		Task ResetAppData();
	}
}
