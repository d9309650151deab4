namespace NormeTo.Core
{
	/// <summary>
	/// Declined is 0, so an unset result counts as declined.
	/// </summary>
	public enum ConfirmationAlertResult
	{
		Declined,
		Confirmed
	}
}
