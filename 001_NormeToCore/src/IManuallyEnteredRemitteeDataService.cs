/*
 * Holds ManuallyEnteredRemittee records: read one by int id or all of them, and update a whole
 * list; Initialize is the only synchronous member.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IManuallyEnteredRemitteeDataService
	{
		void Initialize ();

		Task<ManuallyEnteredRemittee> GetManuallyEnteredRemittee(int id);

		Task<IList<ManuallyEnteredRemittee>> GetAllManuallyEnteredRemittees();

		Task UpdateManuallyEnteredRemittees(IList<ManuallyEnteredRemittee> remittees);
	}
}
