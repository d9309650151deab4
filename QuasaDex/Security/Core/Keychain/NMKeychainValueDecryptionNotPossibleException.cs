using System;

namespace QuasaDex.Security.Core.Keychain
{
    /// <summary>
    /// A value was found in the keychain but could not be decrypted.
    /// </summary>
    public class NMKeychainValueDecryptionNotPossibleException : NMKeychainAccessException
    {
        public NMKeychainValueDecryptionNotPossibleException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
