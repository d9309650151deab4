/*
 * Holds the bank contact id that SendIniLetterAgainViewModel.Init uses to load the contact whose
 * INI letter is sent again.
 */
namespace NormeTo.Core
{
    public class SendIniLetterAgainInput
    {
// MARK: - Constructors

        public SendIniLetterAgainInput()
        {
        }
        
        public SendIniLetterAgainInput(int bankContactId)
        {
            BankContactId = bankContactId;
        }

// MARK: - Public Properties

        public int BankContactId { get; private set; }
    }
}
