/*
 * Filters edited text using its prefix, new input, postfix and replaced text.
 */
namespace NormeTo.Core
{
    public interface ITextInputFilter
    {
        string FilterInput(string prefix, string input, string postfix, string replacedText);
    }
}
