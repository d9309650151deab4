namespace NormeTo.Core
{
	/// <summary>
	/// Constants that represent a DDB status code.
	/// Some meanings have been adjusted to our needs.
	/// </summary>
	public static class DDBACStatusCode
	{
		// http://www.ddv.de/upload/ups_file/datei/46/Anlage_7_DE_FinTS_3.0_Messages_Rueckmeldungscodes_Final_Version_2011-10-21.pdf

		/// <summary>
		/// Greater values are warnings
		/// </summary>
		public const int GreaterValuesAreWarnings = 6000;

		/// <summary>
		/// Greater values are errors
		/// </summary>
		public const int GreaterValuesAreErrors = 9000;

		/// <summary>
		/// Invalid key or wrong values for personal bank code, login name or client system ID
		/// </summary>
		public const int InvalidCredentials = 9210;

		/// <summary>
		/// Invalid key or wrong values for login name
		/// </summary>
		public const int InvalidCredentialsDravavan = 9942;

		/// <summary>
		/// Key has not been approved yet or approval is missing
		/// </summary>
		public const int RdhSignatureNotYetApproved = 9320;

		/// <summary>
		/// Key has been approved, but the issuer's certificate in the test bank doesn't match
		/// </summary>
		public const int RdhSignatureIssuerErroneousDemoBank = 9340;

		/// <summary>
		/// Key has been approved, but the issuer's certificate in online banking doesn't match
		/// </summary>
		public const int RdhSignatureIssuerErroneousDravavan = 9380;

		/// <summary>
		/// Key has been approved, but signed the same data as last time
		/// </summary>
		public const int RdhSignatureRepeatedlyUsedDravavan = 9390;

		/// <summary>
		/// Whether result can be considered as a warning
		/// </summary>
		/// <returns><c>true</c>, if result can be considered as a warning, <c>false</c> otherwise.</returns>
		/// <param name="resultCode">Result code</param>
		public static bool IsWarningCode(this int resultCode)
		{
			// Warnings are 6000 through 8999 inclusive. 6000 itself is a warning, 9000 is already
			// an error, and codes below 6000, such as 3010, are neither.
			return resultCode >= GreaterValuesAreWarnings && resultCode < GreaterValuesAreErrors;
		}

		/// <summary>
		/// Whether result can be considered as an error
		/// </summary>
		/// <returns><c>true</c>, if result can be considered as an error, <c>false</c> otherwise.</returns>
		/// <param name="resultCode">Result code.</param>
		public static bool IsErrorCode(this int resultCode)
		{
			// There is no upper bound, so 9210 and 9942 both count as errors. The check is
			// inclusive: 9000 counts as an error, not a warning.
			return resultCode >= GreaterValuesAreErrors;
		}
	}
}
