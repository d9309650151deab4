namespace NormeTo.Core
{
	/// <summary>
	/// The answer of a text input alert with two confirm buttons (e.g. "OK" and "OK and save").
	/// </summary>
	public class TextInputWithAlternateConfirmationResult
	{
		public enum ConfirmationState
		{
			Confirmed,
			AlternativelyConfirmed,
			Aborted
		}

		public TextInputWithAlternateConfirmationResult(string textInputValue, ConfirmationState confirmation)
		{
			TextInputValue = textInputValue;
			Confirmation = confirmation;
		}

		public string TextInputValue { get; private set; }

		public ConfirmationState Confirmation { get; private set; }
	}
}
