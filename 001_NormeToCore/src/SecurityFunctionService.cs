using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Contains methods for block security methods by name or object
	/// </summary>
	public class SecurityFunctionService : ISecurityFunctionService
	{
		public const string MobileTANNotAllowedText = "MobileTan is not allowed for this contact and no other security function exists.";

		/// <summary>
		/// Determines whether this instance should check security functions the specified bankCode
		/// </summary>
		/// <returns><c>true</c> if this instance should check security functions the specified bankCode; otherwise, <c>false</c>.</returns>
		/// <param name="bankCode">Bank code</param>
		public bool ShouldCheckSecurityFunctions(string bankCode)
		{
			// A null bank code never enables checks, so both ShouldBlockSecurityFunction overloads
			// return false for it.
			if (bankCode == null)
			{
				return false;
			}

			return BankCodeConstants.IsDravavanBankCode(bankCode);
		}

		/// <summary>
		/// Determines whether this instance should block security function for dravavan the specified securityFunction
		/// </summary>
		/// <returns><c>true</c> if this instance should block security function for dravavan the specified securityFunction; otherwise, <c>false</c>.</returns>
		/// <param name="securityFunction">Security function.</param>
		public bool ShouldBlockSecurityFunctionForDravavan(BACSecurityFunction securityFunction)
		{
			// A missing function or Id is not blocked.
			if (securityFunction == null)
			{
				return false;
			}

			if (securityFunction.Id == null)
			{
				return false;
			}

			// Blocks by prefix, so both "903" and "9031" match. This overload checks only the Id
			// and ignores "mobile".
			return securityFunction.Id.StartsWith("903");
		}

		/// <summary>
		/// Determines whether this instance should block security function for dravavan the sepecified securityFunctionName
		/// </summary>
		/// <returns><c>true</c> if this instance should block security function for dravavan the sepecified securityFunctionName; otherwise, <c>false</c>.</returns>
		/// <param name="securityFunctionName">Security function name</param>
		public bool ShouldBlockSecurityFunctionForDravavan(string securityFunctionName)
		{
			if (securityFunctionName == null)
			{
				return false;
			}

			// Contains is case-sensitive, so "mobileTAN" is blocked but "MobileTAN" is blocked
			// only if it also starts with "903".
			if (securityFunctionName.Contains("mobile"))
			{
				return true;
			}

			return securityFunctionName.StartsWith("903");
		}

		/// <summary>
		/// Determines whether this instance should block security function for bank code and function
		/// </summary>
		/// <returns><c>true</c> if this instance should block security function for bank code and function; otherwise, <c>false</c>.</returns>
		/// <param name="bankCode">Bank code</param>
		/// <param name="securityFunction">Security function</param>
		public bool ShouldBlockSecurityFunction(string bankCode, BACSecurityFunction securityFunction)
		{
			// Function rules apply only to bank codes that pass the check, and any other bank code
			// never blocks.
			if (this.ShouldCheckSecurityFunctions(bankCode))
			{
				return ShouldBlockSecurityFunctionForDravavan(securityFunction);
			}

			return false;
		}

		/// <summary>
		/// Determines whether this instance should block security function for bank code and function
		/// </summary>
		/// <returns><c>true</c> if this instance should block security function for bank code and function; otherwise, <c>false</c>.</returns>
		/// <param name="bankCode">Bank code</param>
		/// <param name="securityFunctionName">Security function name</param>
		public bool ShouldBlockSecurityFunction(string bankCode, string securityFunctionName)
		{
			if (this.ShouldCheckSecurityFunctions(bankCode))
			{
				return ShouldBlockSecurityFunctionForDravavan(securityFunctionName);
			}

			return false;
		}
	}
}
