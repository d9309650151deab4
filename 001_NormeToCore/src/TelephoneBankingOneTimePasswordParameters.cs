/*
 * Holds the parameters of one telephone banking one-time password record as a SQLite table row: an
 * id, a bank contact id, the telephone banking id, a seed, an algorithm name, a validity period
 * and a length. Every property is a plain get/set over its backing field with no checks, so nulls
 * and negative or zero values are kept as given.
 */
using System;


using SQLite;
namespace NormeTo.Core
{

    public class TelephoneBankingOneTimePasswordParameters : BaseDatabaseObject
    {
        #region P# Transformed Fields

        private global::System.Nullable<int> id;
        private byte[] seed;
        private int bankContactId;
        private string telephoneBankingId;
        private string algorithm;
        private int validityPeriodMS;
        private int length;

        #endregion

        #region P# Transformed Properties

        /// <summary>
        /// Id is the SQLite primary key; because it is nullable, it can hold no value at all.
        /// </summary>
        [PrimaryKey]
        public global::System.Nullable<int> Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// BankContactId and Id are the only properties not marked with EncryptedField.
        /// </summary>
        public int BankContactId
        {
            get
            {
                return this.bankContactId;
            }
            set
            {
                this.bankContactId = value;
            }
        }
        
        [EncryptedField]
        public string TelephoneBankingId
        {
            get
            {
                return this.telephoneBankingId;
            }
            set
            {
                this.telephoneBankingId = value;
            }
        }

        [EncryptedField]
        public byte[] Seed
        {
            // Returns the stored array itself, not a copy, so a caller that changes its bytes
            // changes this object's seed.
            get
            {
                return this.seed;
            }
            set
            {
                this.seed = value;
            }
        }

        [EncryptedField]
        public string Algorithm
        {
            get
            {
                return this.algorithm;
            }
            set
            {
                this.algorithm = value;
            }
        }

        [EncryptedField]
        public int ValidityPeriodMS
        {
            get
            {
                return this.validityPeriodMS;
            }
            set
            {
                this.validityPeriodMS = value;
            }
        }

        [EncryptedField]
        public int Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }

        #endregion
    }
}
