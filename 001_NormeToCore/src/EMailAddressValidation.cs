namespace NormeTo.Core
{
	/// <summary>
	/// Specifies if an email adressed is as expected.
	/// </summary>
	public enum EMailAddressValidation
	{
		/// <summary>
		/// Unchecked is 0, so a new value starts as Unchecked.
		/// </summary>
		Unchecked,
		CanBecomeFormallyCorrect,
		Invalid,
		Valid
	}
}
