/*
 * GetCurrentToS returns an InfoText paired with an int, and AcceptCurrentToS takes an int version.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IEldarelToSService
	{
		Task<Tuple<InfoText, int>> GetCurrentToS ();

		Task<bool> HasAcceptedCurrentToS ();

		Task AcceptCurrentToS (int version);

		void FinishToSWorkflow ();

		Task<bool> HasAcceptedCurrentToSBlocking ();
	}
}
