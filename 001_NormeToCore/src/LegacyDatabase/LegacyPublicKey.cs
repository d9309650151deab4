/*
 * Maps a row of the PublicKey table, keyed by Name, to a new PublicKey by copying its Name and
 * Value.
 */
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
    [Table("PublicKey")]
    public class LegacyPublicKey : NMDatabaseObject
    {
        [PrimaryKey]
        public string Name { get; set; }

        public string Value { get; set; }

        public PublicKey ToPublicKey()
        {
            return new PublicKey
            {
                Name = Name,
                Value = Value
            };
        }
    }
}
