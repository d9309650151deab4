/*
 * Removes the data linked to one bank contact id.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IBankContactRelatedDataService
	{
		Task RemoveDataRelatedToBankContact(int bankContactId);
	}
}
