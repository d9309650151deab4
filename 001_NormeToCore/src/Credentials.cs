using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// A bank contact together with its secret: the PIN (PIN/TAN contacts) or the key passphrase (RDH key-file contacts).
	/// </summary>
	public class Credentials
	{
		/// <summary>
		/// Both values are stored exactly as passed; neither is checked for null.
		/// </summary>
		public Credentials(BankContact bankContact, BACSecureString password)
		{
			BankContact = bankContact;
			Password = password;
		}

		public BankContact BankContact { get; private set; }

		public BACSecureString Password { get; private set; }
	}
}
