using SQLite;

namespace NormeTo.Core
{
	/// <summary>
	/// Simple test for objects, check if they are decryptable.
	/// </summary>
	public class DecryptionTest : BaseDatabaseObject
	{
		private int id;
		private string testString;

		public DecryptionTest ()
		{
			this.Id = 0;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so Id is already zero before TestString is
		/// assigned.
		/// </summary>
		public DecryptionTest (string testString) : this()
		{
			this.TestString = testString;
		}

		[PrimaryKey]
		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}

		[EncryptedField]
		public string TestString {
			get { return this.testString; }
			set { this.testString = value; }
		}
	}
}
