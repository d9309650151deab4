using System;

namespace NormeTo.Core
{
	/// <summary>
	/// There are two checks: a lenient one for partial input and a strict one for a complete
	/// address. Use the one that fits the input.
	/// </summary>
	public interface IEMailAddressValidationService
	{
		/// <summary>
		/// Check if the string parameter can become an formally correct E-Mail adress
		/// 
		/// Example: "max.muster" will return true due to adding "@domain.com" on the end will create a valid E-Mail adress
		/// </summary>
		/// <returns>if this string can become a valid E-Mail adress</returns>
		bool CanBecomeFormallyCorrect (String eMailAddress);

		/// <summary>
		/// Check if the string parameter is an formally correct E-Mail adress 
		/// </summary>
		/// <returns>if this string is a valid E-Mail adress</returns>
		bool IsFormallyCorrect (String eMailAddress);
	}
}
