/*
 * Sends an INI letter to an email recipient through the backend services supplied by the base
 * class. Any exception during the send, and any fail reason other than Ok, surfaces as
 * UnexpectedBackendException.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
	public class DDBACIniLetterBackendService : AbstractDDBACService, IDDBACIniLetterBackendService
	{
		public DDBACIniLetterBackendService (
			IConfigurationService configurationService,
			IDDBACContactProcessService ddbacContactProcessService,
			IDDBACSecurityService ddbacSecurityService,
			IReachabilityService reachabilityService,
			ISettingsDataService settingsDataService,
			IDDBACDialogService ddbacDialogService,
			IDataContainerService dataContainerService,
			ISecurityFunctionService securityFunctionService,
			IAppLockService appLockService)
			: base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService,
				ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
		}

		public async Task SendIniLetter (string recipient, string body)
		{
			// The work runs on a thread-pool task, and awaiting it passes the exceptions thrown
			// inside to the caller.
			await Task.Run (async () => {
				BACIniLetterFailReason reason;
				try {
					// GetBacServices is awaited first, then the send call. ConfigureAwait(false)
					// keeps continuations off the caller's context.
					reason = await (await GetBacServices()).ServiceNG.SendIniLetterAsync (recipient, body, true).ConfigureAwait(false);
				} catch (Exception ex) {
					// Failures from GetBacServices are also caught here, and the original
					// exception is kept as the inner exception.
					throw new UnexpectedBackendException(string.Format("Failed to send the INI-letter to email-address '{0}'", recipient), ex);
				}

				// This check sits outside the try, so the exception below is not caught and
				// wrapped a second time.
				if (reason != BACIniLetterFailReason.Ok)
				{
					throw new UnexpectedBackendException(string.Format("Failed to send the INI-letter to email-address '{0}', reason: {1}", recipient, reason));
				}
			}).ConfigureAwait(false);
		}
	}
}
