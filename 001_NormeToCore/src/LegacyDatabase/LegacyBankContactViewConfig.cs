/*
 * Maps a row of the SQLite "BankContactViewConfig" table, which holds whether a bank contact's
 * accounts are shown and its weight, and copies all three columns into a BankContactViewConfig
 * through ToBankContactViewConfig.
 */
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("BankContactViewConfig")]
	public class LegacyBankContactViewConfig : NMDatabaseObject
	{
		private int bankContactId;

		/// <summary>
		/// Because BankContactId is the primary key, the table holds at most one view config per
		/// bank contact id.
		/// </summary>
		[PrimaryKey]
		public int BankContactId
		{
			get => bankContactId;
			set => bankContactId = value;
		}

		private bool showsAccounts;

		public bool ShowsAccounts
		{
			get => showsAccounts;
			set => showsAccounts = value;
		}

		private int weight;

		public int Weight 
		{
			get => weight;
			set => weight = value;
		}

		public BankContactViewConfig ToBankContactViewConfig()
		{
			return new BankContactViewConfig
			{
				BankContactId = BankContactId,
				ShowsAccounts = ShowsAccounts,
				Weight = Weight
			};
		}
	}
}
