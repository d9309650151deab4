/*
 * Possible states of a cash slip: one pending state and four others.
 */
namespace NormeTo.Core
{
	public enum CashSlipState
	{
		Pending,
		Paid,
		Expired,
		Invalidated,
		Error
	}
}
