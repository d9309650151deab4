namespace NormeTo.Core
{
	/// <summary>
	/// View is 0, so the default state is View, not Edit.
	/// </summary>
	public enum FinancesViewModelState
	{
		View,
		Edit
	}
}
