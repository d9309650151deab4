/*
 * Stages of a cash branch update, declared from Started to Finished.
 */
namespace NormeTo.Core
{
	public enum CashBranchesUpdateState
	{
		Started,
		BankContactFound,
		Sent,
		Received,
		Parsed,
		Finished
	}
}
