using System;

namespace QuasaDex.Misc.Core.Alerts
{
    /// <summary>
    /// Shows the platform's alerts (implemented by the platform). The actions run when the user picks the matching button.
    /// </summary>
    public interface INMAlertService
    {
        void ShowInfoAlert(string Title, string Text, string NeutralButtonText = "OK", Action neutralAction = null, Action dismissAction = null);

        void ShowConfirmationAlert(string title, string text, string confirmButtonText, string declineButtonText, Action confirmAction = null, Action declineAction = null, string neutralButtonText = null, Action neutralAction = null);

        void ShowMultiOptionAlert(string title, string message, string[] options, string declineButtonText, string neutralButtonText, Action neutralAction, Action<int> optionSelectedAction, Action declineAction, string continueButtonText, string choiceDialogTitle);
    }
}
