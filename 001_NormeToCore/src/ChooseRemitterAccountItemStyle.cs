namespace NormeTo.Core
{
	/// <summary>
	/// Default is 3, not 0; default(ChooseRemitterAccountItemStyle) is BalanceIncrease.
	/// </summary>
	public enum ChooseRemitterAccountItemStyle
	{
		BalanceIncrease,
		BalanceDecrease,
		Selected,
		Default
	}
}
