/*
 * Stores one fingerprint per bank code as a local database row, with the bank code as primary key
 * Name and the fingerprint in Value, which is marked for field encryption.
 */
using System.Text;
using SQLite;

namespace NormeTo.Core {
    // This class is used to persist fingerpints to local storage
    public class PublicKey : BaseDatabaseObject {
        string _Name;
        string _Value;

        public PublicKey() {
        }

        public PublicKey(string bankCode, string fingerprint) : this() {
            Name = bankCode;
            Value = fingerprint;
        }

        [PrimaryKey]
        public string Name {
			get { return _Name; }
			set { _Name = value; }
		}

		[EncryptedField]
		public string Value {
            get { return _Value; }
            set { _Value = value; }
		}

        /// <summary>
        /// Built from the full type name, an underscore and Name, so for Name X it is the UTF-8
        /// bytes of NormeTo.Core.PublicKey_X; a different Name gives a different context.
        /// </summary>
        public override byte[] EncryptionContext {
            get {
                return Encoding.UTF8.GetBytes(this.GetType().FullName + "_" + Name);
            }
        }
    }
}
