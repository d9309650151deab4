namespace NormeTo.Core
{
	public interface IPhoneCallService
	{
		/// <summary>
		/// Starts an phone call to the dialed DRAVAVAN hotline.
		/// </summary>
		void StartPhoneCallWithDravavanHotline(bool askForUserConfirmation);

		/// <summary>
		/// Takes the same confirmation flag as the hotline call above.
		/// </summary>
		void StartPhoneCallWithForeignCountriesDravavanHotline(bool askForUserConfirmation);

		/// <summary>
		/// Starts an phone call with the given phone number.
		/// </summary>
		/// <param name="number">The phone number that should be called.</param>
		/// <param name="askForUserConfirmation">Should an confirmation alert be displayed first before the phone call starts?</param>
		void StartPhoneCall(string number, bool askForUserConfirmation, string title, string message, string confirm, string decline);
		/// <summary>
		/// Takes only the number, with no confirmation flag or alert texts.
		/// </summary>
		void StartDialPhoneNumber(string number);

		/// <summary>
		/// Determines whether this device supports phone calls.
		/// </summary>
		/// <returns><c>true</c> if this instance supports phone calls; otherwise, <c>false</c>.</returns>
		bool SupportsPhoneCalls();
	}
}
