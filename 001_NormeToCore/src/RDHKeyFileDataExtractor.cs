using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Reads the bank code, user id and customer id that an RDH key file carries in plain text ahead of its
	/// passphrase-protected keys, so that an old key file can be turned into a bank contact before its passphrase is known.
	/// Layout of the key file's plain part (length-prefixed UTF-8 strings): the format tag "DDBACKEY2", the bank code,
	/// the user id and the customer id (empty if none); the encrypted keys follow.
	/// </summary>
	public class RDHKeyFileDataExtractor : IRDHKeyFileDataExtractor
	{
		private const string KeyFileFormatWithContactData = "DDBACKEY2";

		public Task<RDHSetupCredentials> ExtractSetupCredentialsFromRDHKeyFile(byte[] rdhKeyFileData)
		{
			ArgAssertion.AssertArgumentIsNotNull(rdhKeyFileData, nameof(rdhKeyFileData));

			try
			{
				// BinaryReader.ReadString reads a 7-bit encoded length and then that many UTF-8
				// bytes, so the fields must be read in the order they are stored in the file.
				using (var reader = new BinaryReader(new MemoryStream(rdhKeyFileData), Encoding.UTF8))
				{
					if (reader.ReadString() != KeyFileFormatWithContactData)
					{
						throw new MigrationException("The RDH key file does not carry the bank and user data.");
					}

					string bankCode = reader.ReadString();
					string userId = reader.ReadString();
					string customerId = reader.ReadString();

					// The customer id may be empty, but a bank code and a user id are required to
					// set up a contact.
					if (string.IsNullOrEmpty(bankCode) || string.IsNullOrEmpty(userId))
					{
						throw new MigrationException("The RDH key file has no bank code or no user id.");
					}

					return Task.FromResult(new RDHSetupCredentials(bankCode, userId, string.IsNullOrEmpty(customerId) ? null : customerId));
				}
			}
			catch (EndOfStreamException ex)
			{
				throw new MigrationException("The RDH key file is truncated.", ex);
			}
		}
	}
}
