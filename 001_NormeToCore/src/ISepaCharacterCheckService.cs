/*
 * Checks strings and single characters against the SEPA character set, and offers three ways to
 * remove or replace characters outside it.
 */
namespace NormeTo.Core
{
    public interface ISepaCharacterCheckService
    {
        bool IsValidSepaString(string input);

        bool IsValidSepaCharater(char character);

        string ReplaceNonSepaCharactersWithWhitespace(string input);

        string RemoveNonSepaCharacters(string input);

        string ReplaceNonSepaCharacters(string input);
    }
}
