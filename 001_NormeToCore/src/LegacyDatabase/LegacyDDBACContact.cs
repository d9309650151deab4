/*
 * Maps a row of the SQLite "DDBACContact" table, keyed by BankContactId and holding contact data
 * as an XML string, and copies both columns into a DDBACContact without parsing the XML.
 */
using SQLite;
using QuasaDex.Data.Sqlite;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("DDBACContact")]
	public class LegacyDDBACContact : NMDatabaseObject
	{

		private int bankContactId;

		[PrimaryKey]
		public int BankContactId
		{
			get => bankContactId;
			set => bankContactId = value;
		}

		private string bacContactXMLString;

		public string BACContactXMLString
		{
			get => bacContactXMLString;
			set => bacContactXMLString = value;
		}

		public DDBACContact ToDDBACContact()
		{
			return new DDBACContact
			{
				BankContactId = BankContactId,
				BACContactXMLString = BACContactXMLString
			};
		}
	}
}
