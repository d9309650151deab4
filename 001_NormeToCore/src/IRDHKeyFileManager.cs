using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IRDHKeyFileManager
    {
        // finds all RDH key files in the app's directory
        Task<IList<string>> FindRDHKeyFiles();

        // returns the data of the key file or null if the file does not exist
        Task<byte[]> ReadRDHKeyFile(string rdhKeyFilePath);

        /// <summary>
        /// Takes a path as found by FindRDHKeyFiles, like ReadRDHKeyFile does.
        /// </summary>
        Task DeleteRDHKeyFile(string rdhKeyFilePath);
    }
}
