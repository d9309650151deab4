using System;
using System.Runtime.CompilerServices;

namespace NormeTo.Core
{
	/// <summary>
	/// Each Report method takes the exception and a showAsAlert flag, which is true by default.
	/// </summary>
	public interface IExceptionReportingService
	{
		/// <summary>
		/// In this group memberName, sourceFilePath and sourceLineNumber carry caller-info
		/// attributes, so the compiler fills them, in the order member, file, line.
		/// </summary>
		void ReportException(Exception exception, bool showAsAlert = true, Action onConfirm = null, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportBackendWarningException(BackendWarningException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportBackendErrorException(BackendErrorException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportUnexpectedBackendException(UnexpectedBackendException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportUnexpectedDatabaseException(UnexpectedDatabaseException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportInvalidQrCodeException(InvalidQrCodeException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportCannotGenerateIniLetterException(CannotGenerateIniLetterException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		void ReportKeyNotDecryptedException(KeyNotDecryptedException exception, bool showAsAlert = true, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);

		/// <summary>
		/// Reports an <see cref="InvalidPassphraseException"/> to the user, including an optional exception flag for alerts.
		/// </summary>
		/// <param name="exception">The reported exception.</param>
		/// <param name="showAsAlert">Whether the exception should be shown as an alert, enabled by default.</param>
		void ReportInvalidPassphraseException(InvalidPassphraseException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// Reports an <see cref="InvalidCredentialsException"/> to the user, including an optional exception flag for alerts.
		/// </summary>
		/// <param name="exception">The reported exception.</param>
		/// <param name="showAsAlert">Whether the exception should be shown as an alert, enabled by default.</param>
		void ReportInvalidCredentialsException(InvalidCredentialsException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// Reports a <see cref="ParallelUseOfBankContactException"/> to the user, including an optional exception flag for alerts.
		/// </summary>
		/// <param name="exception">The reported exception.</param>
		/// <param name="showAsAlert">Whether the exception should be shown as an alert, enabled by default.</param>
		/// <param name="onConfirm">A action which gets executed when the confirm button gets pressed</param>
		void ReportParallelUseOfBankContactException(ParallelUseOfBankContactException exception, bool showAsAlert = true, Action onConfirm = null, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// From ReportInvalidPassphraseException onward the caller-info parameters carry no
		/// attributes. They stay empty and zero unless they are passed explicitly.
		/// </summary>
		void ReportInternetConnectionNotAvailableException(InternetConnectionNotAvailableException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// Same as above, but the confirm action is required and comes before showAsAlert.
		/// </summary>
		void ReportInternetConnectionNotAvailableExceptionWithConfirmAction(InternetConnectionNotAvailableException exception, Action onConfirm, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// confirmTitle and declineTitle default to empty strings. onConfirm and onDeclined have no
		/// default and must be supplied.
		/// </summary>
		void ReportInternetConnectionNotAvailableExceptionWithConfirmAndDeclineActions(InternetConnectionNotAvailableException exception, Action onConfirm, Action onDeclined, string confirmTitle = "", string declineTitle = "", bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// Like the methods above, memberName, sourceFilePath and sourceLineNumber are not filled
		/// automatically here.
		/// </summary>
		void ReportBatchJobResultsContainErrorsException(BatchJobResultsContainErrorsException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		void ReportSynchronizationException(SynchronizationException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		void ReportInvalidRdhStateException(InvalidRdhStateException exception, bool showAsAlert = true, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);

		/// <summary>
		/// Here onConfirm is optional and null by default, unlike the WithConfirmAction variant.
		/// </summary>
		void ReportTelephoneBankingInitialisationFailedException(TelephoneBankingInitialisationFailedException exception, bool showAsAlert = true, Action onConfirm = null, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0);
	}
}
