using System.Collections.Generic;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Holds characteristics of a particular BankContact
	/// </summary>
	public class BankContactCharacteristics
	{
		// Private fields
		private SecurityMethod _securityMethod;
		/// <summary>
		/// May be null. HasAvailableTANMethods treats null the same as an empty list.
		/// </summary>
		private IList<TANMethod> _availableTANMethods;
		private bool _isAppPasswordUsedForKey;
		private bool _isSetupFinished;
		private bool _isApproved;
		private bool _isBlocked;
		private bool _isMigrated;
		private bool _needsTANForSavingTemplates;

		/// <summary>
		/// All flags start false, and SecurityMethod starts at the enum's default value until
		/// assigned.
		/// </summary>
		public BankContactCharacteristics() { }

		/// <value>The security method.</value>
		public SecurityMethod SecurityMethod
		{
			get { return _securityMethod; }
			set { _securityMethod = value; }
		}

		/// <value>The available TAN methods.</value>
		public IList<TANMethod> AvailableTANMethods
		{
			get { return _availableTANMethods; }
			set { _availableTANMethods = value; }
		}

		/// <value><c>true</c> if the pin is (maybe external) encrypted with the password the user chose for this app.</value>
		public bool IsAppPasswordUsedForKey
		{
			get { return _isAppPasswordUsedForKey; }
			set { _isAppPasswordUsedForKey = value; }
		}

		/// <value><c>true</c> if the setup was finished</value>
		public bool IsSetupFinished
		{
			get { return _isSetupFinished; }
			set { _isSetupFinished = value; }
		}

		/// <value><c>true</c> if the key was approved</value>
		public bool IsApproved
		{
			get { return _isApproved; }
			set { _isApproved = value; }
		}

		/// <value><c>true</c> if the user is blocked (e.g. due to three failed TAN attempts)</value>
		public bool IsBlocked
		{
			get { return _isBlocked; }
			set { _isBlocked = value; }
		}

		/// <value><c>true</c> if the pin is migrated</value>
		public bool IsMigrated
		{
			get { return _isMigrated; }
			set { _isMigrated = value; }
		}
		/// <value><c>true</c> if the bank needs a TAN for saving payment templates</value>
		public bool NeedsTANForSavingTemplates
		{
			get { return _needsTANForSavingTemplates; }
			set { _needsTANForSavingTemplates = value; }
		}

		/// <value><c>true</c> if this bank contact has a currently available TAN method.</value>
		public bool HasAvailableTANMethods
		{
			get
			{
				// Only the Pin security method counts. A key-file contact yields false even with
				// TAN methods listed, and a null or empty list also yields false.
				return
					SecurityMethod.IsPinSecurityMethod() &&
					AvailableTANMethods != null && AvailableTANMethods.Count > 0;
			}
		}
	}
}
