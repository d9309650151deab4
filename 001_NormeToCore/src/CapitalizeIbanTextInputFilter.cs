/*
 * Text input filter that upper-cases the typed text using invariant culture rules.
 */
namespace NormeTo.Core
{
    public class CapitalizeIbanTextInputFilter : ITextInputFilter
    {
        public string FilterInput(string prefix, string input, string postfix, string replacedText)
        {
            return input.ToUpperInvariant();
        }
    }
}
