/*
 * Produces a time-based one-time password from a seed, time step and length.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ISecureMessagingService
    {
        Task<string> GenerateTOTP(byte[] seed, long timeStep, int lenght);
    }
}
