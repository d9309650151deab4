using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.Security.Core.Fingerprint
{
    /// <summary>
    /// The device's fingerprint sensor (implemented by the platform).
    /// </summary>
    public interface INMFingerprintService
    {
        /// <summary>
        /// Check for AvailableAndUsable before asking for a fingerprint.
        /// </summary>
        NMFingerprintHardwareState FingerprintHardwareState { get; }

        /// <summary>
        /// Asks the user for a fingerprint; answers whether it was accepted. Cancelling throws a TaskCanceledException.
        /// </summary>
        Task<bool> RequestFingerprintAuthorization(string hintText, CancellationToken cancellationToken = default(CancellationToken), string fallbackButtonTitle = null);
    }
}
