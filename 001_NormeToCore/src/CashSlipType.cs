/*
 * Kind of a cash slip: Payment, Payout or Unknown.
 */
namespace NormeTo.Core
{
	public enum CashSlipType
	{
		Payment,
		Payout,

		Unknown
	}
}
