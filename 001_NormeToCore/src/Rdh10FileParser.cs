/*
 * Holds three key-describing strings fixed at construction; the private setters mean no caller
 * outside the class can change them afterwards.
 */
namespace NormeTo.Core
{
	public class RdhKeyInfo
	{
		private string securityProcedure;
		private string keyNumber;
		private string keyVersion;

		/// <summary>
		/// Values are stored as given, with no null or format checks.
		/// </summary>
		public RdhKeyInfo(string securityProcedure, string keyNumber, string keyVersion)
		{
			this.SecurityProcedure = securityProcedure;
			this.KeyNumber = keyNumber;
			this.KeyVersion = keyVersion;
		}

		public string SecurityProcedure
		{
			get { return this.securityProcedure; }
			private set { this.securityProcedure = value; }
		}
			
		public string KeyNumber
		{
			get { return this.keyNumber; }
			private set { this.keyNumber = value; }
		}
			
		public string KeyVersion
		{
			get { return this.keyVersion; }
			private set { this.keyVersion = value; }
		}
	}
}
