/*
 * Awaitable user alerts: an info alert, a two-button confirmation and a multi-option choice.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IAsyncAlertService
	{
		/// <summary>
		/// The button label defaults to OK when it is omitted.
		/// </summary>
		Task<InfoAlertResult> ShowInfoAlert(string title, string message, string buttonText = "OK");

		Task<ConfirmationAlertResult> ShowConfirmationAlert(string title, string message, string buttonTextConfirm, string buttonTextDecline);
		
		Task<MultiOptionAlertResult> ShowMultiOptionAlert(string title, string message, string[] buttonTexts, string buttonTextDecline, string continueButtonText, string choiceDialogTitle);
	}
}
