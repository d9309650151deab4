/*
 * Maps rows of the SQLite table HoldingsEntry onto a class in which every column except Id,
 * AccountId and the price date carries the MasterKeyDDBACEncryptionHookConverter hook attribute.
 * ToHoldingsEntry turns a loaded instance into a HoldingsEntry by copying each field one to one.
 */
using QuasaDex.Data.Sqlite;
using SQLite;
using System;

namespace NormeTo.Core.LegacyDatabase
{
    [Table("HoldingsEntry")]
    public class LegacyHoldingsEntry : NMDatabaseObject
    {
        /// <summary>
        /// Backing store for DateOfPrice. It only receives values that have passed through the
        /// setter's ToDateTimeInUtc call.
        /// </summary>
        private DateTime _dateOfPrice;

        [PrimaryKey]
        public int? Id { get; set; }

        public int AccountId { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Wkn { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Isin { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string Name { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal Quantity { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public decimal PricePerUnit { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public Currency Currency { get; set; }

        [NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public bool IsQuotedInPercent { get; set; }

        public DateTime DateOfPrice
        {
            get
            {
                return _dateOfPrice;
            }
            set
            {
                // Each assigned value goes through ToDateTimeInUtc with DateTimeKind.Utc before it
                // is kept. The getter returns the stored result without converting it again.
                _dateOfPrice = DDBAC.Net.Extensions.DateTimeExtensionMethods.ToDateTimeInUtc(value, DateTimeKind.Utc);
            }
        }

        public HoldingsEntry ToHoldingsEntry()
        {
            // DateOfPrice is read through the getter, so the already converted value is copied. Id
            // is passed on as it is, null included.
            return new HoldingsEntry()
            {
                Id = Id,
                AccountId = AccountId,
                Wkn = Wkn,
                Isin = Isin,
                Name = Name,
                Quantity = Quantity,
                PricePerUnit = PricePerUnit,
                Currency = Currency,
                IsQuotedInPercent = IsQuotedInPercent,
                DateOfPrice = DateOfPrice
            };
        }
    }
}
