/*
 * Encrypts and decrypts byte arrays with a key and a context value.
 */
namespace NormeTo.Core
{
	public interface ICryptoService
	{
		byte[] Encrypt(byte[] data, byte[] key, byte[] context);

		byte[] Decrypt(byte[] data, byte[] key, byte[] context);
	}
}
