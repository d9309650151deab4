using SQLite;

namespace NormeTo.Core
{
	/// <summary>
	/// How a bank contact is shown in the finances overview: its position and whether its accounts are unfolded.
	/// </summary>
	public class BankContactViewConfig : BaseDatabaseObject, IWeightable
	{
		public BankContactViewConfig()
		{
			// A new config starts with the contact's accounts unfolded.
			ShowsAccounts = true;
		}

		public BankContactViewConfig(BankContact bankContact) : this()
		{
			// The key is the contact's Id, so there is one config per contact. The contact must
			// already have an Id, or reading Value throws.
			BankContactId = bankContact.Id.Value;
		}

		[PrimaryKey]
		public int BankContactId { get; set; }

		public bool ShowsAccounts { get; set; }

		public int Weight { get; set; }
	}
}
