/*
 * Shows a text input alert on the main thread, prefilled with the given content, and returns the
 * entered string. A second variant adds an alternate confirm button and returns a result object.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITextInputAlertService
    {
        Task<string> ShowTextInputAlertOnMainThread(string title, string message, string textFieldContent, string buttonTextConfirm, string buttonTextDecline);

        Task<TextInputWithAlternateConfirmationResult> ShowTextInputAlertWithAlternateConfirmationOnMainThread(string title, string message, string textFieldContent, string buttonTextConfirm, string buttonTextAlternateConfirm, string buttonTextDecline);
    }
}
