/*
 * Coordinates telephone banking for the user's Dravavan bank contacts by combining the contact,
 * credential, related-data, topic, one-time-password parameter, user-option and secure messaging
 * services. A status request goes to the backend for the first credential whose related data has
 * telephone banking enabled, and the returned topics and setup status are stored locally. Without
 * an internet connection, the stored topics and setup status are returned instead.
 * One-time-password parameters are read from local storage first, and are fetched from the backend
 * and stored only when absent; they then feed a generated TOTP inside a dial string. The enabled
 * and highlight checks read only locally stored related data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Reachability checking comes from the base class through EnsureReachability, which the
	/// backend-facing paths call before looking up any contact.
	/// </summary>
	public class TelephoneBankingProcessService : AbstractProcessService, ITelephoneBankingProcessService
	{
		readonly ITelephoneBankingBackendService backendService;
		readonly IBankContactDataService contactService;
		readonly ICredentialsService credentialService;
		readonly ITelephoneBankingTopicsDataService topicsService;
		readonly ITelephoneBankingOneTimePasswordParametersDataService otpParametersService;
		readonly ITelephoneBankingRelatedDataDataService relatedDataService;
		readonly ISecureMessagingService messagingService;
		readonly ITelephoneBankingTopicsUserOptionsDataService topicOptionsService;

		/// <summary>
		/// Takes care of connecting to the telephone banking API
		/// </summary>
		public TelephoneBankingProcessService (ITelephoneBankingBackendService telephoneBankingBackendService, IBankContactDataService bankContactDataService, ICredentialsService credentialsService, IReachabilityService reachabilityService, ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService, ITelephoneBankingOneTimePasswordParametersDataService telephoneBankingOneTimePasswordParametersDataService, ISecureMessagingService secureMessagingService, ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService, ITelephoneBankingTopicsUserOptionsDataService telephoneBankingTopicsUserOptionsDataService)
			: base (reachabilityService)
		{
			backendService = telephoneBankingBackendService;
			contactService = bankContactDataService;
			credentialService = credentialsService;
			topicsService = telephoneBankingTopicsDataService;
			otpParametersService = telephoneBankingOneTimePasswordParametersDataService;
			relatedDataService = telephoneBankingRelatedDataDataService;
			messagingService = secureMessagingService;
			topicOptionsService = telephoneBankingTopicsUserOptionsDataService;
		}

		/// <summary>
		/// Only the first credential whose related data has telephone banking enabled is queried.
		/// The method returns as soon as that query finishes, and it returns null when no
		/// credential is enabled. Related data is created for each contact visited along the way,
		/// even for contacts that are then skipped.
		/// </summary>
		public async Task<TelephoneBankingStatus> GetTelephoneBankingStatus (Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			bool noConnection = false;

			try {
				await EnsureReachability ();

				IList<BankContact> bankContacts = await contactService.GetBankContacts (false).ConfigureAwait (false);
				// filter out non dravavan bank contacts
				List<BankContact> filteredBankContacts = bankContacts.Where ((BankContact bankContact) => bankContact.IsDravavanBankContact()).ToList ();
				// Credentials are requested only for the filtered contacts, so an empty result
				// means no Dravavan contact has credentials. That NoDravavanContactException is
				// not caught below and reaches the caller even when offline.
				IList<Credentials> credentials = await credentialService.GetCredentialsForBankContacts (filteredBankContacts, false).ConfigureAwait (false);

				if (credentials == null || credentials.Count == 0) {
					throw new NoDravavanContactException ();
				}

				foreach (Credentials thisCredential in credentials) {
					// The contact Id is cast to int for the lookup, and the device id stored on
					// the record is passed to the backend together with the credential.
					var telephoneBankingRelatedData = await relatedDataService.GetOrCreateTelephoneBankingRelatedData ((int)thisCredential.BankContact.Id);
					var deviceId = telephoneBankingRelatedData.DeviceId;

					if (!telephoneBankingRelatedData.TelephoneBankingEnabled) {
						continue;
					}

					var telephoneBankingStatus = await backendService.GetTelephoneBankingStatus (thisCredential, deviceId, challengeResponseCallback).ConfigureAwait (false);

					// The topics are stored so that the offline branch below and
					// GetTelephoneBankingStatusTopics can serve them later without a backend call.
					await topicsService.AddTelephoneBankingStatusTopics (telephoneBankingStatus.Topics).ConfigureAwait (false);

					// The status value is saved in its string form on the related-data record
					// before the result is returned.
					telephoneBankingRelatedData.TelephoneBankingSetupStatus = telephoneBankingStatus.status.ToString();
					await relatedDataService.InsertOrReplace(telephoneBankingRelatedData);

					return telephoneBankingStatus;
				}

				return null;
			} catch (InternetConnectionNotAvailableException) {
				noConnection = true;
			}

			if (noConnection) {
				// Offline fallback: stored topics are reused. If none were ever stored there is
				// nothing to show, so a new InternetConnectionNotAvailableException is thrown.
				IList<TelephoneBankingStatusTopic> topics = await topicsService.GetTelephoneBankingStatusTopics ();

				if (topics == null || topics.Count == 0) {
					throw new InternetConnectionNotAvailableException ();
				}

				// The setup status comes from the related-data service rather than from the
				// backend.
				return new TelephoneBankingStatus {
					Topics = topics,
					status = (await relatedDataService.GetTelephoneBankingSetupStatus ().ConfigureAwait (false))
				};
			}

			return null;
		}

		/// <summary>
		/// Makes sure one-time-password parameters exist locally, fetching and storing them through
		/// GetTelephoneBankingHighlight when none are stored; nothing is returned to the caller.
		/// </summary>
		public async Task InitialiseTelephoneBankingCall (Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			TelephoneBankingOneTimePasswordParameters parameters = await otpParametersService.GetTelephoneBankingOneTimePasswordParameters ().ConfigureAwait (false);

			if (parameters == null) {
				parameters = await GetTelephoneBankingHighlight (challengeResponseCallback).ConfigureAwait (false);
			}
		}

		public async Task<string> GetDigitsToCallAsync (string phoneNumber, string serviceId, int selectedOptions, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			TelephoneBankingOneTimePasswordParameters parameters = await otpParametersService.GetTelephoneBankingOneTimePasswordParameters ().ConfigureAwait (false);

			if (parameters == null) {
				parameters = await GetTelephoneBankingHighlight (challengeResponseCallback).ConfigureAwait (false);
			}

			// The TOTP is generated from the stored seed, validity period in milliseconds and
			// length, so stored parameters are reused across calls without contacting the backend.
			var otp = await messagingService.GenerateTOTP (parameters.Seed, parameters.ValidityPeriodMS, parameters.Length);

			// The fields are joined with a comma and asterisks and end in a hash, with a fixed "1"
			// in the second field, and every space in the whole string is removed. For example,
			// phone "0800 123", id 42, otp "123456", service "7" and options 3 give
			// "0800123,1*42*123456*7*3#".
			return string.Format ("{0},{1}*{2}*{3}*{4}*{5}#", phoneNumber, "1", parameters.TelephoneBankingId, otp, serviceId, selectedOptions).Replace (" ", "");
		}

		public async Task<TelephoneBankingSetupStatus> GetCurrentTelephoneBankingSetupStatus ()
		{
			return await relatedDataService.GetTelephoneBankingSetupStatus ().ConfigureAwait (false);
		}

		public async Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopics(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Stored topics are preferred. Only a null or empty list triggers the full status
			// fetch, which may call the backend, stores the new topics, and can throw when offline
			// with nothing cached.
			IList<TelephoneBankingStatusTopic> topics = (await topicsService.GetTelephoneBankingStatusTopics ().ConfigureAwait (false));

			if (topics == null || topics.Count == 0) {
				var status = await GetTelephoneBankingStatus (challengeResponseCallback).ConfigureAwait (false);

				// A null status means no contact has telephone banking enabled, so the caller
				// receives null rather than an empty list.
				if (status != null) {
					topics = status.Topics;
				} else {
					topics = null;
				}
			}

			return topics;
		}

		public async Task<TelephoneBankingStatusTopic> GetTelephoneBankingStatusTopic (string topicId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			var topics = await GetTelephoneBankingStatusTopics (challengeResponseCallback).ConfigureAwait (false);

			// Topic ids are compared with string.Equals, so matching is exact. Null is returned
			// when the list is null or no topic matches.
			return topics?.Where (t => t.TopicId.Equals (topicId)).FirstOrDefault ();
		}

		/// <summary>
		/// Fetches the one time password parameters for the first online banking contact and stores them
		/// </summary>
		/// <returns>The one time password parameters.</returns>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		async Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingHighlight (Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Unlike GetTelephoneBankingStatus, this path does not catch
			// InternetConnectionNotAvailableException, so an offline failure reaches the caller.
			await EnsureReachability ();

			IList<BankContact> bankContacts = await contactService.GetBankContacts (false).ConfigureAwait (false);
			// filter out non dravavan bank contacts
			var filteredBankContacts = bankContacts.Where((BankContact a) => { return a.IsDravavanBankContact(); } ).ToList();

			IList<Credentials> credentials = await credentialService.GetCredentialsForBankContacts (filteredBankContacts, false).ConfigureAwait (false);

			if (credentials != null && credentials.Count > 0) {
				// Only the first credential is used here, and its related data is not checked for
				// telephone banking being enabled.
				var telephoneBankingRelatedData = await relatedDataService.GetOrCreateTelephoneBankingRelatedData ((int)credentials.First().BankContact.Id);
				var deviceId = telephoneBankingRelatedData.DeviceId;

				var parameters = await backendService.GetTelephoneBankingOneTimePasswordParameters (credentials.First (), deviceId, challengeResponseCallback).ConfigureAwait (false);

				// Storing the parameters lets later calls to InitialiseTelephoneBankingCall and
				// GetDigitsToCallAsync find them locally and skip the backend.
				await otpParametersService.AddTelephoneBankingOneTimePasswordParameters (parameters).ConfigureAwait (false);

				return parameters;
			}

			throw new NoDravavanContactException ();
		}

		/// <summary>
		/// Gets topics that this user has selected their preferred options for
		/// </summary>
		/// <returns>The user selected telephone banking topic options async.</returns>
		/// <param name="topicId">Topic identifier.</param>
		public async Task<UserSelectedTelephoneBankingTopicOptions> GetUserSelectedTelephoneBankingTopicOptionsAsync (string topicId)
		{
			var option = await topicOptionsService.GetUserSelectedTelephoneBankingTopicOptions (topicId).ConfigureAwait (false);

			// A missing entry yields a fresh options object for the topic id. It is not stored
			// here, and is saved only if passed to
			// SetUserSelectedTelephoneBankingTopicOptionsAsync.
			if (option == null) {
				return new UserSelectedTelephoneBankingTopicOptions (topicId);
			}

			return option;
		}

		/// <summary>
		/// Sets topic options that the user has selected (note this option will overwrite a previously set value)
		/// </summary>
		/// <returns>The user selected telephone banking topic options async.</returns>
		/// <param name="option">Option.</param>
		public async Task SetUserSelectedTelephoneBankingTopicOptionsAsync (UserSelectedTelephoneBankingTopicOptions option)
		{
			await topicOptionsService.AddUserSelectedTelephoneBankingTopicOptions (option).ConfigureAwait (false);
		}

		/// <summary>
		/// Determines if telephone banking is enabled for any contact
		/// </summary>
		/// <returns>The telephone banking enabled.</returns>
		public async Task<bool> IsTelephoneBankingEnabled()
		{
			// Returns true when any stored related-data record has telephone banking enabled; no
			// backend call is made.
			var relatedData = await GetFirstTelephoneBankingEnabledRelatedData ();
			if (relatedData != null) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines if the first contact with telephone banking enabled is highlighted
		/// </summary>
		/// <returns>The telephone banking highlight.</returns>
		public async Task<bool> IsTelephoneBankingHighlight()
		{
			// Only the first enabled record is checked, so a later enabled record with the
			// highlight set still yields false.
			var relatedData = await GetFirstTelephoneBankingEnabledRelatedData ();
			if (relatedData != null) {
				if (relatedData.TelephoneBankingHighlight) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the related data of the first contact with telephone banking enabled.
		/// </summary>
		/// <returns>The related data, or null if there is none.</returns>
		async Task<TelephoneBankingRelatedData> GetFirstTelephoneBankingEnabledRelatedData ()
		{
			// Records are scanned in the order the service returns them, and a null or empty list
			// gives null.
			var relatedData = await relatedDataService.GetAllTelephoneBankingRelatedData ().ConfigureAwait (false);
			if (relatedData != null && relatedData.Count > 0) {
				foreach (var thisItem in relatedData) {
					if (thisItem.TelephoneBankingEnabled) {
						return thisItem;
					}
				}
			}

			return null;
		}
	}
}
