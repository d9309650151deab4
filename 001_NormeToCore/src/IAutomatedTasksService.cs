/*
 * Runs applicable automated tasks with a challenge callback; string tokens block and re-allow the
 * contact update task.
 */
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IAutomatedTasksService
	{
		Task ExecuteApplicableTasks(
			System.Func<BACContact, string/*contactInfo*/, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool ignoreFlag);
		void PreventContactUpdateTask(string token);
		void AllowContactUpdateTask(string token);

		void SetShouldRunAutomatedTasks();

		string ExternalRemittanceToken { get; }

	}
}
