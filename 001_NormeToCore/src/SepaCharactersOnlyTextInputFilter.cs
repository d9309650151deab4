/*
 * Input filter that has the SEPA check service replace non-SEPA characters in typed text. When
 * anything was replaced, it shows the configured toast and returns the cleaned text; otherwise it
 * returns null.
 */
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class SepaCharactersOnlyTextInputFilter : ITextInputFilter
    {
        private readonly string _invalidCharacterToastMessage;

        public SepaCharactersOnlyTextInputFilter(string invalidCharacterToastMessage = "")
        {
            _invalidCharacterToastMessage = invalidCharacterToastMessage;
        }

        public string FilterInput(string prefix, string input, string postfix, string replacedText)
        {
            // Both services are resolved from the MvvmCross container on every call.
            var sepaString = Mvx.Resolve<ISepaCharacterCheckService>().ReplaceNonSepaCharacters(input);

            if (!input.Equals(sepaString)) {
                Mvx.Resolve<IToastService>().ShowToast(_invalidCharacterToastMessage);
                return sepaString;
            }
            return null;
        }
    }
}
