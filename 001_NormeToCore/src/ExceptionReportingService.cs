/*
 * Turns exceptions into a log entry and, optionally, a user-facing alert whose text and buttons
 * depend on the exception's type and on the configuration's debug-message switch. Callers usually
 * enter through ReportException, which hands the exception to a type dispatcher; each typed Report
 * method logs with the caller's member, file and line, then builds a title and message from
 * NMResources keys and shows an info or confirmation alert. In debug mode several paths offer a
 * "send details" button whose callback emails a subject and body built by the private helpers when
 * the report is made. The three injected services are the only shared state, and nothing is cached
 * between calls.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DDBAC.Net;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Stateless apart from the three injected services, so one instance can serve every report;
    /// each call reads the debug switch afresh, so a configuration change takes effect on the next
    /// report.
    /// </summary>
    public class ExceptionReportingService : IExceptionReportingService
    {
        /// <summary>
        /// Log tag for every entry this class writes. Every method takes a parameter also called
        /// exception that hides this constant, which is why the log calls qualify it with the class
        /// name.
        /// </summary>
        private const string exception = "EXCEPTION";
        /// <summary>
        /// Only UseDebugMessagesInExceptionAlerts is read, and it decides between detailed and
        /// user-friendly alert texts throughout.
        /// </summary>
        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Shows info alerts (one button, optional callback) and confirmation alerts (confirm and
        /// decline buttons with callbacks).
        /// </summary>
        private readonly INMAlertService alertService;
        /// <summary>
        /// Used only from inside alert callbacks, so no mail is composed unless the user presses
        /// the send-details button.
        /// </summary>
        private readonly ISharingService sharingService;

        /// <summary>
        /// Stores the dependencies as given; no null checks are made here, so a missing service
        /// surfaces only when a report first uses it.
        /// </summary>
        public ExceptionReportingService
        (
            IConfigurationService configurationService,
            INMAlertService alertService,
            ISharingService sharingService
        )
        {
            this.configurationService = configurationService;
            this.alertService = alertService;
            this.sharingService = sharingService;
        }

        /// <summary>
        /// General entry point. The Caller attributes let the compiler fill in the calling member,
        /// file and line, which are passed on unchanged to the typed handlers so their logs point
        /// at the original call site. onConfirm reaches only the handlers that accept it and the
        /// non-debug generic alert below.
        /// </summary>
        public void ReportException
        (
            Exception exception,
            bool showAsAlert = true,
            Action onConfirm = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            // A true result means a typed handler has already logged and, if requested, alerted;
            // returning here stops a second, generic report of the same exception. Any type the
            // dispatcher does not know, for example a plain InvalidOperationException, returns
            // false and falls through to the generic handling below.
            if (this.sendEmailForAnyKindOfException(exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber, onConfirm))
                return;

            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an unexpected exception: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            // With showAsAlert false the exception is only logged.
            if (showAsAlert)
            {
                // Debug mode shows the technical message and offers to mail the details; release
                // mode shows a fixed generic text.
                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    string title = NMResources.GetString("alert_title_error");
                    // createMessageForException adds at most one level of inner message, so deeper
                    // causes appear only in the mail body.
                    string messageString = string.Format(NMResources.GetString("alert_message_unexpected_error_debug"), this.createMessageForException(exception));
                    // Subject and body are computed now, not when the button is pressed, so the
                    // mail describes the exception as it was at report time.
                    string emailSubject = this.createEmailSubjectForException(exception);
                    string emailBody = this.createEmailBodyForException(exception, sourceFilePath, sourceLineNumber, memberName);

                    // The lambda sits in the confirm position, so it runs only for the
                    // send-details button. onConfirm is not passed on this path, so a caller's
                    // callback runs only in the release-mode branch.
                    this.alertService.ShowConfirmationAlert(title, messageString, NMResources.GetString("alert_button_send_details"), NMResources.GetString("alert_button_ok"), () =>
                    {
                        this.sharingService.SendEmail(null, emailSubject, emailBody);
                    });
                }
                else
                {
                    string title = NMResources.GetString("alert_title_error");
                    string message = NMResources.GetString("alert_message_unexpected_error");

                    // The only generic path that forwards onConfirm, so it runs when the user
                    // dismisses the info alert.
                    this.alertService.ShowInfoAlert(title, message, "OK", onConfirm);
                }
            }
        }

        /// <summary>
        /// Backend warnings get a warning title and, unlike the unexpected-error paths, show the
        /// exception's own message even in release mode; no mail option is offered.
        /// </summary>
        public void ReportBackendWarningException
        (
            BackendWarningException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) resulted in a backend-warning: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                // Both branches use the same title; they differ only in whether the inner
                // exception's message is appended.
                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("alert_title_warning");
                    string exceptionMessage = this.createMessageForException(exception);
                    // HasExternalCause wraps the text in the bank-error template, e.g. message
                    // "Limit exceeded" with inner "Code 9" becomes that template filled with
                    // "Limit exceeded (Inner: Code 9)"; otherwise the text is shown unwrapped.
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exceptionMessage) : exceptionMessage;
                }
                else
                {
                    title = NMResources.GetString("alert_title_warning");
                    // Release mode uses only the top-level Message, so inner exception details
                    // stay out of the alert.
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exception.Message) : exception.Message;
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Same decision tree as the warning handler, differing only in the error title and the log
        /// wording.
        /// </summary>
        public void ReportBackendErrorException
        (
            BackendErrorException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a backend-error: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("alert_title_error");
                    string exceptionMessage = this.createMessageForException(exception);
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exceptionMessage) : exceptionMessage;
                }
                else
                {
                    title = NMResources.GetString("alert_title_error");
                    // The exception's own Message reaches the user in release mode too, so
                    // whatever text the backend error carries is displayed.
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exception.Message) : exception.Message;
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Unexpected backend failures can carry a user-facing message and a backend log; the log,
        /// when present, is attached to the details mail in debug mode.
        /// </summary>
        public void ReportUnexpectedBackendException
        (
            UnexpectedBackendException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an unexpected exception: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    string title = NMResources.GetString("alert_title_error");
                    // A non-empty MessageForUser takes priority and is shown inside the bank-error
                    // template; only when it is null or empty does the technical debug text
                    // appear.
                    string messageString = !string.IsNullOrEmpty(exception.MessageForUser) ? string.Format(NMResources.GetString("alert_message_bank_error"), exception.MessageForUser) : string.Format(NMResources.GetString("alert_message_unexpected_error_debug"), this.createMessageForException(exception));
                    string emailSubject = this.createEmailSubjectForException(exception);
                    string emailBody = this.createEmailBodyForException(exception, sourceFilePath, sourceLineNumber, memberName);
                    EmailAttachment emailAttachment;

                    // Null and empty logs both lead to no attachment, so the callback below then
                    // sends a plain mail.
                    if (!string.IsNullOrEmpty(exception.BackendLog))
                    {
                        // The log text is encoded as UTF-8 bytes into a memory stream that is
                        // handed to the attachment and not disposed here; it is created before the
                        // alert appears, whether or not the user later sends the mail.
                        MemoryStream emailAttachmentStream = new MemoryStream(Encoding.GetEncoding("utf-8").GetBytes(exception.BackendLog));
                        emailAttachment = new EmailAttachment("BACTicket.log", "text/plain", emailAttachmentStream);
                    }
                    else
                    {
                        emailAttachment = null;
                    }

                    // The callback captures subject, body and attachment built above, so pressing
                    // send details later mails these exact values.
                    this.alertService.ShowConfirmationAlert(title, messageString, NMResources.GetString("alert_button_send_details"), NMResources.GetString("alert_button_ok"), () =>
                    {
                        // Chooses the sharing call by whether an attachment was built, so an empty
                        // backend log never produces an empty file.
                        if (emailAttachment == null)
                            this.sharingService.SendEmail(null, emailSubject, emailBody);
                        else
                            this.sharingService.SendEmailWithAttachment(null, emailSubject, emailBody, emailAttachment);
                    });
                }
                else
                {
                    string title = NMResources.GetString("alert_title_error");
                    // In release mode MessageForUser still wins over the generic text, and no mail
                    // option is given.
                    string message = !string.IsNullOrEmpty(exception.MessageForUser) ? string.Format(NMResources.GetString("alert_message_bank_error"), exception.MessageForUser) : NMResources.GetString("alert_message_unexpected_error");

                    this.alertService.ShowInfoAlert(title, message, "OK");
                }
            }
        }

        /// <summary>
        /// Handled like the generic path in ReportException, except that no onConfirm is accepted
        /// and the log always says "unexpected exception".
        /// </summary>
        public void ReportUnexpectedDatabaseException
        (
            UnexpectedDatabaseException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an unexpected exception: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    string title = NMResources.GetString("alert_title_error");
                    string messageString = string.Format(NMResources.GetString("alert_message_unexpected_error_debug"), this.createMessageForException(exception));
                    string emailSubject = this.createEmailSubjectForException(exception);
                    string emailBody = this.createEmailBodyForException(exception, sourceFilePath, sourceLineNumber, memberName);

                    // Confirm runs the mail callback; the decline button only closes the alert.
                    this.alertService.ShowConfirmationAlert(title, messageString, NMResources.GetString("alert_button_send_details"), NMResources.GetString("alert_button_ok"), () =>
                    {
                        this.sharingService.SendEmail(null, emailSubject, emailBody);
                    });
                }
                else
                {
                    string title = NMResources.GetString("alert_title_error");
                    string message = NMResources.GetString("alert_message_unexpected_error");

                    this.alertService.ShowInfoAlert(title, message, "OK");
                }
            }
        }

        /// <summary>
        /// Initialisation-letter failures have their own resource texts; the debug variant embeds
        /// the technical message, the release variant is fixed.
        /// </summary>
        public void ReportCannotGenerateIniLetterException
        (
            CannotGenerateIniLetterException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a CannotGenerateIniLetter: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("alert_title_error");
                    // The debug template receives the message plus at most one inner message as
                    // its single format argument.
                    messageString = string.Format(NMResources.GetString("alert_message_iniletter_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("alert_title_error");
                    messageString = NMResources.GetString("alert_message_iniletter_error");
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// QR-code failures use the neutral exception_alert_title instead of the error title used
        /// by the backend and generic paths.
        /// </summary>
        public void ReportInvalidQrCodeException
        (
            InvalidQrCodeException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a InvalidQrCodeException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_qr_code_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_qr_code_error");
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Same pattern as the QR-code handler, with resource keys for a master key that could not
        /// be decrypted.
        /// </summary>
        public void ReportKeyNotDecryptedException
        (
            KeyNotDecryptedException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a KeyNotDecryptedException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_masterkey_not_decrypted_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_masterkey_not_decrypted_error");
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// The debug switch chooses only the fallback text; it never adds technical details,
        /// because createMessageForException is not called here.
        /// </summary>
        public void ReportInvalidPassphraseException
        (
            InvalidPassphraseException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an InvalidPassphraseException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;
                string invalidPassphraseDebug;

                // Both branches set the same title; only the fallback resource differs.
                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    invalidPassphraseDebug = NMResources.GetString("alert_message_invalid_passphrase_debug");
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    invalidPassphraseDebug = NMResources.GetString("alert_message_invalid_passphrase");
                }

                // A non-empty MessageForUser overrides the resource text in both modes, so a
                // supplied user message is always what the alert shows.
                if (!string.IsNullOrEmpty(exception.MessageForUser))
                {
                    string invalidPassphraseMessageForUser = exception.MessageForUser;
                    messageString = invalidPassphraseMessageForUser;
                }
                else
                {
                    messageString = invalidPassphraseDebug;
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Same decision tree as the backend warning and error handlers, with the error title, so
        /// the exception's Message is shown even in release mode.
        /// </summary>
        public void ReportInvalidCredentialsException
        (
            InvalidCredentialsException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an InvalidCredentialsException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("alert_title_error");
                    string exceptionMessage = this.createMessageForException(exception);
                    // With HasExternalCause the text goes through the bank-error template;
                    // otherwise the possibly inner-extended message is shown as is.
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exceptionMessage) : exceptionMessage;
                }
                else
                {
                    title = NMResources.GetString("alert_title_error");
                    messageString = exception.HasExternalCause ? string.Format(NMResources.GetString("alert_message_bank_error"), exception.Message) : exception.Message;
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// One of only two typed handlers that accept onConfirm; the dispatcher forwards the
        /// caller's callback to it.
        /// </summary>
        public void ReportParallelUseOfBankContactException
        (
            ParallelUseOfBankContactException exception,
            bool showAsAlert = true,
            Action onConfirm = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a ParallelUseOfBankContactException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_parallel_use_of_bankcontact_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_parallel_use_of_bankcontact_error");
                }

                // onConfirm is attached to the info alert, so the caller learns when the user has
                // dismissed it.
                this.alertService.ShowInfoAlert(title, messageString, "OK", onConfirm);
            }
        }

        /// <summary>
        /// Plain connectivity variant with no callbacks; this is the one the dispatcher uses for
        /// InternetConnectionNotAvailableException.
        /// </summary>
        public void ReportInternetConnectionNotAvailableException
        (
            InternetConnectionNotAvailableException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a InternetConnectionNotAvailableException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_internet_connection_not_available_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_internet_connection_not_available_error");
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Lacks Caller attributes, so unless the caller passes member, file and line explicitly,
        /// the log shows empty strings and 0.
        /// </summary>
        public void ReportInternetConnectionNotAvailableExceptionWithConfirmAction
        (
            InternetConnectionNotAvailableException exception,
            Action onConfirm,
            bool showAsAlert = true,
            string memberName = "",
            string sourceFilePath = "",
            int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a InternetConnectionNotAvailableException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_internet_connection_not_available_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_internet_connection_not_available_error");
                }

                // Identical text selection to the plain variant; the only difference is the
                // dismissal callback.
                this.alertService.ShowInfoAlert(title, messageString, "OK", onConfirm);
            }
        }

        /// <summary>
        /// Also lacks Caller attributes. Button titles default to empty strings and are passed
        /// through unchanged, so callers are expected to supply them.
        /// </summary>
        public void ReportInternetConnectionNotAvailableExceptionWithConfirmAndDeclineActions
        (
            InternetConnectionNotAvailableException exception,
            Action onConfirm,
            Action onDeclined,
            string confirmTitle = "",
            string declineTitle = "",
            bool showAsAlert = true,
            string memberName = "",
            string sourceFilePath = "",
            int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a InternetConnectionNotAvailableException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_internet_connection_not_available_error_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_internet_connection_not_available_error");
                }

                // The caller's confirm and decline callbacks are wired straight to the two
                // buttons; no mail option is offered here.
                this.alertService.ShowConfirmationAlert(title, messageString, confirmTitle, declineTitle, onConfirm, onDeclined);
            }
        }

        /// <summary>
        /// Summarises the batch-job status codes in the alert instead of the exception message.
        /// </summary>
        public void ReportBatchJobResultsContainErrorsException
        (
            BatchJobResultsContainErrorsException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a BatchJobResultsContainErrorsException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            string statusCodesString = null;

            if (showAsAlert)
            {
                string title;
                string messageString;

                // Joins the codes into a parenthesised suffix, e.g. codes 10 and 20 give " (10,
                // 20)" and an empty collection gives " ()"; the suffix is built only when an alert
                // is shown.
                statusCodesString = string.Format(" ({0})", string.Join(", ", exception.StatusCodes));

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    // Both templates take the same suffix, so the debug switch only changes the
                    // surrounding wording.
                    messageString = string.Format(NMResources.GetString("alert_message_batch_job_results_contain_errors_debug"), statusCodesString);
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_batch_job_results_contain_errors"), statusCodesString);
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// A synchronization failure that wraps other exceptions is split up, and each inner
        /// exception is reported on its own.
        /// </summary>
        public void ReportSynchronizationException
        (
            SynchronizationException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a SynchronizationException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            // Returning before the inner loop means that with showAsAlert false only the outer
            // exception is logged; its inner exceptions get no log entries of their own.
            if (!showAsAlert)
                return;

            // When inner exceptions exist, the wrapper itself gets no alert; only its inner
            // exceptions do.
            if (exception.InnerExceptions != null && exception.InnerExceptions.Count > 0)
            {
                foreach (Exception innerException in exception.InnerExceptions)
                {
                    // Each non-null inner exception goes through ReportException and so through
                    // the dispatcher again; three inner exceptions can produce three separate
                    // alerts. The caller info for these reports is this method's own call site,
                    // filled in by the compiler, not the original caller's.
                    if (innerException != null)
                        this.ReportException(innerException, showAsAlert);
                }

                return;
            }

            // Reached only for a wrapper without inner exceptions, which is then treated like an
            // unexpected error, with the mail option in debug mode.
            if (this.configurationService.UseDebugMessagesInExceptionAlerts)
            {
                string title = NMResources.GetString("alert_title_error");
                string messageString = string.Format(NMResources.GetString("alert_message_unexpected_error_debug"), this.createMessageForException(exception));
                string emailSubject = this.createEmailSubjectForException(exception);
                string emailBody = this.createEmailBodyForException(exception, sourceFilePath, sourceLineNumber, memberName);

                this.alertService.ShowConfirmationAlert(title, messageString, NMResources.GetString("alert_button_send_details"), NMResources.GetString("alert_button_ok"), () =>
                {
                    this.sharingService.SendEmail(null, emailSubject, emailBody);
                });
            }
            else
            {
                string title = NMResources.GetString("alert_title_error");
                string message = NMResources.GetString("alert_message_unexpected_error");

                this.alertService.ShowInfoAlert(title, message, "OK");
            }
        }

        /// <summary>
        /// The debug switch is not consulted here; the same resource key is used in both modes.
        /// </summary>
        public void ReportChallengeResponseCancelledException
        (
            ChallengeResponseCancelledException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a ChallengeResponseCancelledException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title = NMResources.GetString("exception_alert_title");
                string messageString = NMResources.GetString("alert_message_challenge_response_cancelled_debug");

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Shows a fixed text in both modes; the exception's message appears only in the log.
        /// </summary>
        public void ReportInvalidTanMethodException
        (
            InvalidTanMethodException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a InvalidTanMethodException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title = NMResources.GetString("exception_alert_title");
                string messageString = NMResources.GetString("alert_message_invalid_tan_method");

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Follows the common two-text pattern: the debug text embeds the technical message, the
        /// release text is fixed.
        /// </summary>
        public void ReportInvalidRdhStateException
        (
            InvalidRdhStateException exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with an InvalidRdhStateException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title;
                string messageString;

                if (this.configurationService.UseDebugMessagesInExceptionAlerts)
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = string.Format(NMResources.GetString("alert_message_invalid_rdh_state_debug"), this.createMessageForException(exception));
                }
                else
                {
                    title = NMResources.GetString("exception_alert_title");
                    messageString = NMResources.GetString("alert_message_invalid_rdh_state");
                }

                this.alertService.ShowInfoAlert(title, messageString, "OK");
            }
        }

        /// <summary>
        /// Type dispatcher behind ReportException. The tests are separate if statements rather than
        /// an else chain, so an exception that is an instance of more than one listed type runs
        /// every matching handler in the order below and produces one log line and alert per match.
        /// </summary>
        private bool sendEmailForAnyKindOfException
        (
            Exception exception,
            bool showAsAlert,
            string memberName,
            string sourceFilePath,
            int sourceLineNumber,
            Action onConfirm
        )
        {
            // Stays false only when no listed type matches, which tells ReportException to use its
            // generic path.
            bool handled = false;

            // Each branch casts after its own type test and forwards the original caller info, so
            // logs keep the first caller's member, file and line.
            if (exception is BackendWarningException)
            {
                this.ReportBackendWarningException((BackendWarningException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is BackendErrorException)
            {
                this.ReportBackendErrorException((BackendErrorException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is UnexpectedBackendException)
            {
                this.ReportUnexpectedBackendException((UnexpectedBackendException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is UnexpectedDatabaseException)
            {
                this.ReportUnexpectedDatabaseException((UnexpectedDatabaseException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is InvalidQrCodeException)
            {
                this.ReportInvalidQrCodeException((InvalidQrCodeException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is CannotGenerateIniLetterException)
            {
                this.ReportCannotGenerateIniLetterException((CannotGenerateIniLetterException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is KeyNotDecryptedException)
            {
                this.ReportKeyNotDecryptedException((KeyNotDecryptedException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is InvalidPassphraseException)
            {
                this.ReportInvalidPassphraseException((InvalidPassphraseException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is InvalidCredentialsException)
            {
                this.ReportInvalidCredentialsException((InvalidCredentialsException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is ParallelUseOfBankContactException)
            {
                // onConfirm is forwarded only here and in the telephone-banking branch; other
                // handlers do not receive it.
                this.ReportParallelUseOfBankContactException((ParallelUseOfBankContactException)exception, showAsAlert, onConfirm, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is InternetConnectionNotAvailableException)
            {
                // Uses the variant without callbacks, so a connectivity failure routed through
                // ReportException gets a plain info alert.
                this.ReportInternetConnectionNotAvailableException((InternetConnectionNotAvailableException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is BatchJobResultsContainErrorsException)
            {
                this.ReportBatchJobResultsContainErrorsException((BatchJobResultsContainErrorsException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is SynchronizationException)
            {
                // Entering this handler can call back into ReportException for each inner
                // exception.
                this.ReportSynchronizationException((SynchronizationException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is ChallengeResponseCancelledException)
            {
                this.ReportChallengeResponseCancelledException((ChallengeResponseCancelledException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            if (exception is InvalidTanMethodException)
            {
                this.ReportInvalidTanMethodException((InvalidTanMethodException)exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            // The telephone-banking handler lacks Caller attributes, so the forwarded values here
            // are its only source of caller info.
            if (exception is TelephoneBankingInitialisationFailedException)
            {
                this.ReportTelephoneBankingInitialisationFailedException((TelephoneBankingInitialisationFailedException)exception, showAsAlert, onConfirm, memberName, sourceFilePath, sourceLineNumber);
                handled = true;
            }

            return handled;
        }

        /// <summary>
        /// Adds at most one level of inner exception, e.g. "Timeout (Inner: Socket closed)"; a
        /// deeper chain is not shown.
        /// </summary>
        private string createMessageForException(Exception exception)
        {
            if (exception.InnerException != null)
            {
                return string.Format("{0} (Inner: {1})", exception.Message, exception.InnerException.Message);
            }
            return exception.Message;
        }

        /// <summary>
        /// Builds the mail subject from the prefixed runtime type name, e.g. "[iBanking]
        /// System.InvalidOperationException"; a null exception gets a fixed subject instead.
        /// </summary>
        private string createEmailSubjectForException(Exception exception)
        {
            if (exception == null)
            {
                return "[iBanking] Exception was null";
            }

            return string.Format("[iBanking] {0}", exception.GetType());
        }

        /// <summary>
        /// Builds a three-part mail body: the call site, the full chain of exception types and
        /// messages, and the outer stack trace.
        /// </summary>
        private string createEmailBodyForException
        (
            Exception exception,
            string sourceFilePath,
            int sourceLineNumber,
            string memberName
        )
        {
            if (exception == null)
            {
                return "The ExceptionReportingService tried to create a mail-body for an exception, but the exception was empty!";
            }

            string scopeMessage = string.Format("{0}:{1} in {2}", Path.GetFileName(sourceFilePath), sourceLineNumber, memberName);
            string messageString = string.Format("{0}: {1}", exception.GetType(), exception.Message);
            Exception currentException = exception.InnerException;

            // Walks the whole inner chain, unlike createMessageForException; each level is
            // appended after a line holding " |", so a two-level chain reads "A: x", " |", "B: y".
            while (currentException != null)
            {
                messageString += string.Format("\n |\n{0}: {1}", currentException.GetType(), currentException.Message);
                currentException = currentException.InnerException;
            }

            // The type name is prepended to the outermost stack trace with no separator; a trace
            // that is null, as for an exception never thrown, formats as an empty string, leaving
            // just the type name.
            string stackTrace = string.Format("{0}{1}", exception.GetType(), exception.StackTrace);

            // The blank lines separate scope, message chain and stack trace so each part stands
            // out in the mail.
            return string.Format("{0}\n\n{1}\n\n\n\n\n{2}", scopeMessage, messageString, stackTrace);
        }

        /// <summary>
        /// Has no Caller attributes, so direct callers that omit member, file and line log empty
        /// values; the dispatcher always passes them.
        /// </summary>
        public void ReportTelephoneBankingInitialisationFailedException
        (
            TelephoneBankingInitialisationFailedException exception,
            bool showAsAlert = true,
            Action onConfirm = null,
            string memberName = "",
            string sourceFilePath = "",
            int sourceLineNumber = 0
        )
        {
            Mvx.TaggedError(ExceptionReportingService.exception, "{0} ({1}:{2}) failed with a TelephoneBankingInitialisationFailedException: {3}", memberName, sourceFilePath, sourceLineNumber, exception);

            if (showAsAlert)
            {
                string title = NMResources.GetString("telephone_banking_view_initialisation_failed_title");
                string messageString = NMResources.GetString("telephone_banking_view_initialisation_failed_message");
                // Uses dedicated telephone-banking resource keys regardless of the debug switch
                // and forwards onConfirm to run when the alert is dismissed.
                this.alertService.ShowInfoAlert(title, messageString, "OK", onConfirm);
            }
        }
    }
}
