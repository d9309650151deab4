/*
 * Maps a row of the SQLite "RdhKey" table and converts it into an RdhKey object.
 */
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase {
    [Table("RdhKey")]
    public class LegacyRdhKey : NMDatabaseObject {

        [PrimaryKey]
        public int? Id { get; set; }
        public int BankContactId { get; set; }
        public byte[] KeyData { get; set; }
        public bool IsPassphraseEncoded { get; set; }

        /// <summary>
        /// KeyData is an array, so the new RdhKey shares the same byte array instance.
        /// </summary>
        public RdhKey ToRdhKey() {
            return new RdhKey {
                Id = Id,
                BankContactId = BankContactId,
                KeyData = KeyData,
                IsPassphraseEncoded = IsPassphraseEncoded
            };
        }
    }
}
