namespace NormeTo.Core
{
	/// <summary>
	/// Unknown is 0, so an unset state reads as Unknown.
	/// </summary>
	public enum FinancesViewBankContactUpdateState
	{
		Unknown,
		HasNoBankContact,
		HasBankContact
	}
}
