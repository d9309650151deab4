namespace NormeTo.Core
{
	/// <summary>
	/// The bank and user data stored in an RDH key file, used to set up a bank contact for it.
	/// </summary>
	public class RDHSetupCredentials
	{
		/// <summary>
		/// CustomerId is null when the key file carries none. RDHKeyFileDataExtractor only builds
		/// this with a non-empty bank code and user id.
		/// </summary>
		public RDHSetupCredentials(string bankCode, string userId, string customerId)
		{
			BankCode = bankCode;
			UserId = userId;
			CustomerId = customerId;
		}

		public string BankCode { get; private set; }

		public string UserId { get; private set; }

		public string CustomerId { get; private set; }
	}
}
