/*
 * Checks strings and single characters against DTA characters, or replaces the others with
 * whitespace.
 */
namespace NormeTo.Core
{
	public interface IDtaCharacterCheckService
	{
		bool IsValidDtaString(string input);

		bool IsValidDtaCharater(char character);

		string ReplaceNonDtaCharactersWithWhitespace(string input);
	}
}
