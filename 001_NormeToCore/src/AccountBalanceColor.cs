/*
 * Lists five colour states for showing an account balance.
 */
namespace NormeTo.Core
{
	public enum AccountBalanceColor
	{
		Selected,
		Blocked,
		Positive,
		Negative,
		Neutral
	}
}
