/*
 * Supplies the requested number of random bytes through an asynchronous call.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IRandomBytesGeneratorService
    {
        Task<byte[]> GetRandomBytes(int length);
    }
}
