/*
 * Maps a row of the SQLite "DecryptionTest" table and copies it into a DecryptionTest object.
 */
using SQLite;

using QuasaDex.Data.Sqlite;
using QuasaDex.Misc;
using DDBAC.Net;
using QuasaDex.Security;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("DecryptionTest")]
	public class LegacyDecryptionTest : NMDatabaseObject
	{
		private int id;
		[PrimaryKey]
		public int Id
		{
			get => id;
			set => id = value;
		}


		private string testString;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string TestString
		{
			get => testString;
			set => testString = value;
		}
		
		/// <summary>
		/// Copies both values as this object holds them; no conversion happens in this method.
		/// </summary>
		public DecryptionTest ToDecryptionTest()
		{
			return new DecryptionTest
			{
				Id = Id,
				TestString = TestString
			};
		}
	}
}
