/*
 * Bridges a banking library's TAN challenge callback to a UI. It builds a challenge from the
 * contact's active TAN method and the challenge data, then stores it through the temp data service
 * together with a completion source. It then shows a security check view and waits until other
 * code completes that source. A semaphore lets one challenge view run at a time per instance, and
 * the awaited result becomes either the response or an exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
namespace NormeTo.Core
{
    public class ChallengeProcessService : IChallengeProcessService
    {
        /// <summary>
        /// The value is in milliseconds, so a waiting caller gets six minutes to acquire the
        /// semaphore; it does not limit how long the user takes to answer.
        /// </summary>
        private const int TIMEOUT = 360 * 1000;

        private readonly IChallengeTempDataService challengeTempDataService;

        /// <summary>
        /// Initial and maximum count of 1, so it works as an async mutex around showing the view
        /// and awaiting the answer.
        /// </summary>
        private SemaphoreSlim _responseSemaphore;

        public ChallengeProcessService(IChallengeTempDataService challengeTempDataService)
        {
            this.challengeTempDataService = challengeTempDataService;

            _responseSemaphore = new SemaphoreSlim(1, 1);
        }

        public async Task<DDBAC.Net.BACSecureString> ChallengeProcessCallback(
            DDBAC.Net.BACContact bacContact,
            string contactInfo,
            DDBAC.Net.BACChallengeResponseData bacChallengeData,
            Action<SCASecurityCheckViewModel.Input> viewPresenter)
        {
            TanChallenge challenge = null;
            TaskCompletionSource<TanChallengeResult> completionSource = null;
            string chalengeId = null;

            bool needsFullKeyboard;
            TanChallengeResult result = TanChallengeResult.Error;

            try
            {
                challenge = CreateChallenge(bacContact, bacChallengeData, out needsFullKeyboard);
                completionSource = new TaskCompletionSource<TanChallengeResult>();
                // The view receives only this id; the stored completion source is how the
                // answering side reports back.
                chalengeId = challengeTempDataService.StoreChallenge(challenge, contactInfo, completionSource, needsFullKeyboard);

                {
                    bool semaphoreLocked = false;
                    try
                    {
                        // Returns false on timeout; the view is then never shown, result stays
                        // Error and the generic exception below is thrown.
                        semaphoreLocked = await _responseSemaphore.WaitAsync (TIMEOUT);

                        if (semaphoreLocked)
                        {
                            //Shows view with input chalengeId
                            viewPresenter(new SCASecurityCheckViewModel.Input(chalengeId));

                            // No timeout applies here, so the semaphore stays held until the
                            // stored source is completed.
                            result = await completionSource.Task;
                        }
                    }
                    finally
                    {
                        // Releases only when acquired, so a timed-out wait never raises the count
                        // above one.
                        if (semaphoreLocked)
                        {
                            _responseSemaphore.Release ();
                        }
                    }
                }

                switch(result)
                {
                    case TanChallengeResult.Success:
                        
                        // The as cast yields null if Response has another type, and that null is
                        // returned without an exception.
                        return challenge.Response as DDBAC.Net.BACSecureString;

                    case TanChallengeResult.Cancelled:
                        
                        throw new ChallengeResponseCancelledException ();

                    case TanChallengeResult.Suspended:
                        
                        throw new ChallengeResponseSuspendedException();

                    case TanChallengeResult.Error:
                    default:
                        
                        throw new Exception("Error in TAN-Challenge result.");
                }
            }
            finally
            {
                challenge = null;
                completionSource = null;
                chalengeId = null;
            }
        }

        public TanChallenge CreateChallenge(
            DDBAC.Net.BACContact bacContact,
            DDBAC.Net.BACChallengeResponseData bacChallengeData,
            out bool needsFullKeyboard)
        {
            int tanLength = 0;
            needsFullKeyboard = false;

            object challengeData = null;
            TanChallenge.ChallengeType type = TanChallenge.ChallengeType.DescriptionOnly;

            // Null when no TAN method is active; tanLength then stays 0 and needsFullKeyboard
            // stays false.
            var twoStep = bacContact.GetActiveTanMethod ();

            // if there's no data there shouldn't be a method
            if (twoStep != null)
            {
                // provide additional information about challenge type for text input
                tanLength = twoStep.TANLength;
                needsFullKeyboard = twoStep.TANFormat == DDBAC.Net.TanContactMedium.TanInputFormat.SWIFT;
            }

            string challengeText = bacChallengeData.Challenge;

            // may need to retrieve additional data in some cases,
            // so we set here instead of in a property initializer block
            if (bacChallengeData.OpticalTanParameterData != null)
            {
                challengeData = bacChallengeData.OpticalTanParameterData;  
                type = TanChallenge.ChallengeType.SmartTANOptic;
            }

            // Checked after the optical data, so when both are present the photo TAN data and type
            // win.
            if (bacChallengeData.PhotoTan != null)
            {
                challengeData = bacChallengeData.PhotoTan.PhotoData;
                type = TanChallenge.ChallengeType.PhotoTAN;
            }

            // Each challenge gets a fresh GUID string as its token.
            Guid token = Guid.NewGuid(); 

            return new TanChallenge(
                type,
                challengeText,
                challengeData,
                token.ToString(),
                tanLength);
        }
    }
}
