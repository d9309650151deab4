/*
 * Lets derived view models answer a TAN challenge. It passes the contact, contact info and
 * challenge data to the injected challenge-process service, along with a callback that shows
 * SCASecurityCheckViewModel.
 */
using DDBAC.Net;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
    public class BaseTanChallengeViewModel : BaseViewModel
    {
        private readonly IChallengeProcessService _challengeProcessService;
        public BaseTanChallengeViewModel(IChallengeProcessService challengeProcessService)
        {
            _challengeProcessService = challengeProcessService;
        }

        /// <summary>
        /// The secure string comes entirely from the service; the lambda is the only way the
        /// service opens the security-check screen.
        /// </summary>
        protected async System.Threading.Tasks.Task<BACSecureString> TanChallengeCallback(BACContact bacContact, string contactInfo,
            BACChallengeResponseData bacChallengeData)
        {
            return await _challengeProcessService.ChallengeProcessCallback(bacContact, contactInfo, bacChallengeData,
                input => ShowViewModel<SCASecurityCheckViewModel>(input));
        } 
    }
}
