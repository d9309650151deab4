/*
 * Lists the trend indicators for a balance, including an invisible state.
 */
namespace NormeTo.Core
{
	public enum AccountBalanceTrend
	{
		Invisible,
		Neutral,
		Up,
		Down
	}
}
