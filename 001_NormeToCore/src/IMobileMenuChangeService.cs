/*
 * Signals a menu state update, and returns an int badge value asynchronously.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IMobileMenuChangeService
	{
		void MobileMenuStateUpdated ();

		Task<int> GetMoreBadgeValue ();
	}
}
