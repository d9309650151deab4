/*
 * Creates temporary files from bytes, with an optional extension, or from a URI, and returns a
 * token. The token is later resolved to a URI or used for deletion, and there is also a general
 * cleanup call.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITemporaryFilesService
    {
        Task<TemporaryFileToken> CreateTemporaryFile(byte[] fileData, string fileExtension = null);

        Task<TemporaryFileToken> CreateTemporaryFile(Uri fileUri);

        Task<Uri> GetUriForTemporaryFile(TemporaryFileToken fileToken);

        Task DeleteTemporaryFile(TemporaryFileToken fileToken);

        Task CleanupTemporaryFiles();
    }
}
