/*
 * Holds a bank's code, name, BIC, supported FinTS security methods and the hint texts for user and
 * customer ID entry, all set once in the constructor.
 */
using System.Collections.Generic;
using DDBAC.Net.FinTS;

namespace NormeTo.Core
{
	public class BankInfo
	{
		#region Constructors
		public BankInfo(string bankCode, string name, string bic, IList<SecurityMethod> securityMethods, string userIdHintText, string customerIdHintText)
		{
			BankCode = bankCode;
			Name = name;
			Bic = bic;
			SecurityMethods = securityMethods;
			UserIdHintText = userIdHintText;
			CustomerIdHintText = customerIdHintText;
		}
		#endregion

		#region Properties
		public string BankCode{ get; private set;}
		public string Name { get; private set;}
		public string Bic { get; private set;}
		/// <summary>
		/// Stores the caller's list reference, so later changes through that reference show here.
		/// </summary>
		public IList<SecurityMethod> SecurityMethods { get; private set;}
		public string UserIdHintText { get; private set;}
		public string CustomerIdHintText { get; private set;}
		#endregion
	}
}
