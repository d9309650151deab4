using System.Text;
using DDBAC.Net;
using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    /// We do not store a DBID for the bank in the DDBAC contact entity, because we already have that in
    /// the BankContact object and thus also have equal BankContactId as its ID (which equals to the
    /// DBID for DDBAC) and requires no database joins when retrieving (meaning it is quite fast).
    /// </summary>
    public class DDBACContact : BaseDatabaseObject
    {
        public DDBACContact() { }

        public DDBACContact(BankContact bankContact)
        {
            // Id is read with .Value, so the bank contact must already have an Id before this
            // entity is built.
            BankContactId = bankContact.Id.Value;
        }

        public DDBACContact(BankContact bankContact, BACContact bacBankContact) : this(bankContact)
        {
            BACContactXMLString = bacBankContact.SaveToXml();
        }

        [PrimaryKey]
        public int BankContactId { get; set; }

        [EncryptedField]
        public string BACContactXMLString { get; set; }

        public override byte[] EncryptionContext
        {
            get
            {
                // The context joins the full type name and the key, e.g.
                // "NormeTo.Core.DDBACContact_42", so renaming the class or changing BankContactId
                // changes the context.
                return Encoding.UTF8.GetBytes(GetType().FullName + "_" + BankContactId);
            }            
        }
    }
}
