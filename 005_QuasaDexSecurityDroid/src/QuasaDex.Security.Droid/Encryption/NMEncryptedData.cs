/*
 * Immutable pair of a ciphertext and the initialization vector that its decryption needs.
 */
namespace QuasaDex.Security.Droid.Encryption
{
	public class NMEncryptedData
	{
		public NMEncryptedData(byte[] data, byte[] initializationVector)
		{
			Data = data;
			InitializationVector = initializationVector;
		}

		public byte[] Data { get; }

		public byte[] InitializationVector { get; }
	}
}
