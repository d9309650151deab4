using MvvmCross.Platform;
using System.Linq;

namespace NormeTo.Core
{
    /// <summary>
    /// A DDBAC encryption hook converter which gets its encryption key from the master key service
    /// </summary>
    public class MasterKeyDDBACEncryptionHookConverter
        : AbstractDDBACEncryptionHookConverter
    {
        /// <summary>
        /// Set up the encryption key
        /// </summary>
        public MasterKeyDDBACEncryptionHookConverter()
        {
            // The key is read once here, so a later master-key change is not seen by this
            // instance.
            _encryptionKey = Mvx.Resolve<IMasterKeyService>().GetMasterKey();
        }
    }
}
