/*
 * Database record of pinned certificate values for each host name; the attributes mark the record,
 * HostName and Pins for encryption. Each CertificatePinValue holds a pin type, an optional
 * expiration and the raw bytes.
 */
using System;
using SQLite;
using System.Collections.Generic;

namespace NormeTo.Core
{
    [StaticallyEncrypted]
    public class CertificatePin : BaseDatabaseObject
    {
        [PrimaryKey]
        public int? Id
        {
            get;
            set;
        }

        [EncryptedField]
        public string HostName
        {
            get;
            set;
        }

        [EncryptedField]
        public IList<CertificatePinValue> Pins
        {
            get;
            set;
        }
    }

    public class CertificatePinValue
    {
        public CertificatePinType Type
        {
            get;
            set;
        }

        public DateTime? ExpirationDate
        {
            get;
            set;
        }

        public byte[] Value
        {
            get;
            set;
        }
    }
}
