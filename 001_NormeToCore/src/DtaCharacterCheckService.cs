using System.Text;

namespace NormeTo.Core
{
	/// <summary>
	/// Checks texts against the DTA (DTAUS) character set: upper-case letters A-Z, the umlauts Ä, Ö, Ü and ß,
	/// the digits 0-9, the space and the special characters . , &amp; - / + * $ %.
	/// </summary>
	public class DtaCharacterCheckService : IDtaCharacterCheckService
	{
		public bool IsValidDtaCharater(char character)
		{
			if (('A' <= character && character <= 'Z') || ('0' <= character && character <= '9'))
			{
				return true;
			}

			switch (character)
			{
				case ' ':
				case '.':
				case ',':
				case '&':
				case '-':
				case '/':
				case '+':
				case '*':
				case '$':
				case '%':
				// These four are Ä, Ö, Ü and ß. Lower-case letters, umlauts included, are
				// rejected.
				case '\u00C4':
				case '\u00D6':
				case '\u00DC':
				case '\u00DF':
					return true;
				default:
					return false;
			}
		}

		public bool IsValidDtaString(string input)
		{
			// Null counts as valid, and so does an empty string.
			if (input == null) return true;

			foreach (var character in input)
			{
				if (!IsValidDtaCharater(character))
				{
					return false;
				}
			}

			return true;
		}

		public string ReplaceNonDtaCharactersWithWhitespace(string input)
		{
			if (input == null) return null;

			var sb = new StringBuilder(input.Length);
			foreach (var character in input)
			{
				// Replaces one character with one, so the length is kept. For example, "Ab1!"
				// becomes "A 1 ".
				sb.Append(IsValidDtaCharater(character) ? character : ' ');
			}

			return sb.ToString();
		}
	}
}
