/*
 * Database record holding key bytes for one bank contact. It has a nullable primary key, a
 * passphrase-encoding flag, and an encryption context built from the runtime type name and the
 * contact id.
 */
using SQLite;

namespace NormeTo.Core
{
    public class RdhKey : BaseDatabaseObject
    {
        private int? id;
        private int bankContactId;
        private byte[] keyData;
        private bool isPassphraseEncoded;


        public RdhKey() {}


        [PrimaryKey]
        public int? Id
        {
            get { return id; }
            set { id = value; }
        }

        public int BankContactId
        {
            get { return bankContactId; }
            set { bankContactId = value; }
        }

        [EncryptedField]
        public byte[] KeyData
        {
            get { return keyData; }
            set { keyData = value; }
        }

        public bool IsPassphraseEncoded
        {
            get { return isPassphraseEncoded; }
            set { isPassphraseEncoded = value; }
        }

        public override byte[] EncryptionContext
        {
            // For contact 42 this yields the UTF-8 bytes of "NormeTo.Core.RdhKey_42". A derived
            // type would put its own full name in front.
            get { return System.Text.Encoding.UTF8.GetBytes(GetType().FullName + "_" + BankContactId); }
        }
    }
}
