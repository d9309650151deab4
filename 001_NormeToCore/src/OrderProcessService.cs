/*
 * Sends orders to a backend service after a reachability check, and continues a pending TAN
 * challenge with the user's response. SendOrder returns the TAN challenge from the order send.
 * When the order is flagged to be saved as a template, a template copy is sent first. An RDH
 * out-of-sync error goes to a base-class handler together with a retry delegate that reruns
 * SendOrder.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public class OrderProcessService : AbstractProcessService, IOrderProcessService
	{
		private readonly IOrderBackendService _orderBackendService;

		public OrderProcessService(IOrderBackendService orderBackendService, IReachabilityService reachabilityService) : base(reachabilityService)
		{
			_orderBackendService = orderBackendService;
		}

		public async Task ContinueOrder(TanChallenge challengeWithResponse)
		{
			await EnsureReachability().ConfigureAwait(false);

			await _orderBackendService.ContinueTanChallenge(challengeWithResponse).ConfigureAwait(false);
		}

		public async Task<TanChallenge> SendOrder(
			Credentials credentials,
			int remitterAccountId,
			OrderInformation orderInformation,
			Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback,
			bool retryWithRdhSyncAfterError = true)
		{
			TanChallenge challenge = null;
			try
			{
				await EnsureReachability().ConfigureAwait(false);

				// The template copy goes out before the real order and its challenge is discarded.
				// If sending it throws, the real order is never sent.
				if (orderInformation.ShouldBeSavedAsTemplate)
				{
					var templateOrderInformation = orderInformation.ToTemplateOrderInformation();
					await _orderBackendService.SendOrder(credentials, remitterAccountId, templateOrderInformation, challengeResponseCallback).ConfigureAwait(false);
				}

				challenge = await _orderBackendService.SendOrder(credentials, remitterAccountId, orderInformation, challengeResponseCallback).ConfigureAwait(false);
			}
			catch (RdhBankContactOutOfSyncException ex)
			{
				// The retry delegate passes false for retryWithRdhSyncAfterError, so the nested
				// call hands its own handler a disabled retry flag. The cast expects the handler
				// to return the delegate's TanChallenge.
				challenge = (TanChallenge)await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, retryWithRdhSyncAfterError, async () => await SendOrder(credentials, remitterAccountId, orderInformation, challengeResponseCallback, false).ConfigureAwait(false)).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return challenge;
		}
	}
}
