/*
 * Exception with the three standard constructors (none, message, message plus inner exception);
 * the keychain decryption exception derives from it, so catching this also catches that one.
 */
using System;

namespace QuasaDex.Security.Core.Keychain
{
    /// <summary>
    /// The keychain could not be accessed.
    /// </summary>
    public class NMKeychainAccessException : Exception
    {
        public NMKeychainAccessException()
        {
        }

        public NMKeychainAccessException(string message) : base(message)
        {
        }

        public NMKeychainAccessException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
