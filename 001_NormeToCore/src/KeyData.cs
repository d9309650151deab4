/*
 * Database record for a stored key, holding an iteration count, a salt, the key bytes and a
 * version number, with SQLite treating Id as the primary key.
 */
using SQLite;

namespace NormeTo.Core
{
	public class KeyData : BaseDatabaseObject
	{
		private int? id;
		private int iterations;
		private byte [] salt;
		private byte [] key;
		private int? encryptionVersion;

		public KeyData ()
		{
		}

		/// <summary>
		/// Because Id is nullable, a new record keeps a null Id until one is assigned.
		/// </summary>
		[PrimaryKey]
		public int? Id {
			get { return this.id; }
			set { this.id = value; }
		}

		public int Iterations {
			get { return this.iterations; }
			set { this.iterations = value; }
		}

		public byte [] Salt {
			get { return this.salt; }
			set { this.salt = value; }
		}

		public byte [] Key {
			get { return this.key; }
			set { this.key = value; }
		}

		public int? EncryptionVersion {
			get { return this.encryptionVersion; }
			set { this.encryptionVersion = value; }
		}
	}
}
