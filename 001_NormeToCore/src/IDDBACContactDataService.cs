/*
 * Stores one DDBACContact per bank contact id, which can be read, updated or removed.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IDDBACContactDataService
	{
		void Initialize();

		Task<DDBACContact> GetDDBACContact(int bankContactId);

		Task UpdateDDBACContact(DDBACContact ddbacContact);

		Task RemoveDDBACContact(int bankContactId);
	}
}
