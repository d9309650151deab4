/*
 * Static regular expressions, each built once, for checks on character classes, HTML tags, bank
 * codes, BICs and email addresses.
 */
using System.Text.RegularExpressions;

namespace NormeTo.Core
{
	public static class Regexes
	{
		public static readonly Regex UpperCaseLetters = new Regex("[A-Z]");
		public static readonly Regex LowerCaseLetters = new Regex("[a-z]");
		public static readonly Regex Numbers = new Regex("[0-9]");
		public static readonly Regex NonAlphaNumericCharacters = new Regex("[^a-zA-Z0-9]");
		public static readonly Regex BrTags = new Regex("<[/]* *br *[/]*>");
		public static readonly Regex HtmlTags = new Regex("<[/]* *\\w+ *[/]*>");
		/// <summary>
		/// Accepts prefixes of any length: "1234" matches and "0123" does not. The caller caps the
		/// length.
		/// </summary>
		public static readonly Regex FormallyCorrectBlzSoFar = new Regex("^[12345678]{1}\\d*$");
		public static readonly Regex FormallyCorrectBlz = new Regex("^[12345678]{1}\\d{7}$");
		/// <summary>
		/// Covers each typing stage: one to four letters, then D, DE, then one to five
		/// alphanumerics. Only uppercase letters match.
		/// </summary>
		public static readonly Regex FormallyCorrectBicSoFar = new Regex("^([A-Z]{1,4}$|[A-Z]{4}D$|[A-Z]{4}DE$|[A-Z]{4}DE[A-Z0-9]{1,5}$)");
		/// <summary>
		/// Total length is 8 or 11 characters, and lowercase letters are accepted.
		/// </summary>
		public static readonly Regex FormallyCorrectBic = new Regex("^[a-zA-Z]{4}DE([a-zA-Z0-9]{2}|[a-zA-Z0-9]{5})$");
		public static readonly Regex FormallyCorrectEMailAddress = new Regex("[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?\\.)+[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?");
		/// <summary>
		/// A match here means the entry can no longer become valid.
		/// </summary>
		public static readonly Regex FormallyCorrectEMailAddressSoFar = new Regex ("^[^a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]|@.*@|\\.@|@\\.|\\.\\.| ");
		/// <summary>
		/// "\s*" also matches the empty string.
		/// </summary>
		public static readonly Regex Whitespace = new Regex ("\\s*");
	}
}
