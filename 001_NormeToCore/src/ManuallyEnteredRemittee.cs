using System;
using System.Linq;

namespace NormeTo.Core
{
    /// <summary>
    /// Object which holds details about a previously manually 
    /// entered remittee which has been used in a remittance.
    /// </summary>
    public class ManuallyEnteredRemittee : BaseDatabaseObject
    {
        #region Fields

        private int? _id;
        private string _name;
        private string _iban;
        private DateTime _lastUsedInRemittance;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for <see cref="ManuallyEnteredRemittee"/>.
        /// </summary>
        public ManuallyEnteredRemittee()
        {
        }

        /// <summary>
        /// Constructor for <see cref="ManuallyEnteredRemittee"/>.
        /// </summary>
        /// <param name="remittee">Remittee details to create from.</param>
        public ManuallyEnteredRemittee(Remittee remittee) :
            this()
        {
            // Name comes from DisplayName, so it holds whatever the remittee shows, not any other
            // name field. A null remittee throws NullReferenceException here, before any property
            // is set.
            Name = remittee.DisplayName;
            Iban = remittee.Iban;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unique ID
        /// </summary>
        [SQLite.PrimaryKey]
        public int? Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Remittee name.
        /// </summary>
        [EncryptedField]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Remittee Iban
        /// </summary>
        [EncryptedField]
        public string Iban
        {
            get
            {
                return _iban;
            }

            set
            {
                _iban = value;
            }
        }

        /// <summary>
        /// Date when last used in a remittance.
        /// </summary>
        public DateTime LastUsedInRemittance
        {
            get
            {
                return _lastUsedInRemittance;
            }

            set
            {
                // Every assignment goes through ToDateTimeInUtc with DateTimeKind.Utc. Callers
                // should read the property back rather than assume it holds the exact value they
                // assigned.
                _lastUsedInRemittance = value.ToDateTimeInUtc(DateTimeKind.Utc);
            }
        }

        #endregion
    }
}
