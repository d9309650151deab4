/*
 * Maps rows of the SQLite table ManuallyEnteredRemittee, with Name and Iban tagged by the
 * MasterKeyDDBACEncryptionHookConverter hook attribute. ToManuallyEnteredRemittee turns each row
 * into a ManuallyEnteredRemittee object.
 */
using SQLite;
using System;
using QuasaDex.Data.Sqlite;

namespace NormeTo.Core.LegacyDatabase
{
    [Table("ManuallyEnteredRemittee")]
    public class LegacyManuallyEnteredRemittee : NMDatabaseObject
    {
        private DateTime _lastUsedInRemittance;

        [PrimaryKey]
        public int? Id { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Name { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Iban { get; set; }

        public DateTime LastUsedInRemittance
        {
            get
            {
                return _lastUsedInRemittance;
            }
            set
            {
                // Every assigned value passes through ToDateTimeInUtc with DateTimeKind.Utc before
                // it is stored. The getter hands back that result without converting it again.
                _lastUsedInRemittance = DDBAC.Net.Extensions.DateTimeExtensionMethods.ToDateTimeInUtc(value, DateTimeKind.Utc);
            }
        }

        public ManuallyEnteredRemittee ToManuallyEnteredRemittee()
        {
            // Copies field by field, with the date read through its getter. A null Id stays null.
            return new ManuallyEnteredRemittee()
            {
                Id = Id,
                Name = Name,
                Iban = Iban,
                LastUsedInRemittance = LastUsedInRemittance
            };
        }
    }
}
