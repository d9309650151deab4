/*
 * Builds a uniform remittance recipient from a template, an account or a manually entered
 * recipient, recording the source kind and the source's id. Each constructor first runs the
 * parameterless one, so the search string starts empty rather than null. When the source is null,
 * the other fields keep their defaults. Comparison uses the account view settings when both sides
 * have them. Otherwise it sorts by most recent use, then by source kind, then by display name.
 */
using System;

namespace NormeTo.Core
{
    public class Remittee : IComparable
    {
        /// <summary>
        /// Only the account constructor sets this. When both compared remittees have it, CompareTo
        /// decides by it alone.
        /// </summary>
        private readonly AccountViewConfig _accountViewConfig;

        private string _searchMetaDataString;
        private string _displayName;
        private string _name;
        private string _iban;
        private RemitteeType _remitteeType;
        private int _sourceModelObjectId;
        private DateTime _lastUsedInRemittance;

        public Remittee()
        {
            SearchMetaDataString = string.Empty;
        }

        public Remittee(RemittanceTemplate template) : this()
        {
            if (template != null)
            {
                RemitteeType = RemitteeType.Template;
                DisplayName = template.RecipientName;
                Name = template.RecipientName;
                Iban = template.RecipientIban;
                // The template's Id must have a value here; the other constructors have the same
                // requirement for their source's Id.
                SourceModelObjectId = template.Id.Value;
                LastUsedInRemittance = template.LastUsedInRemittance;
                // Joins the template's amount, formatted with its currency symbol, and the
                // template name, separated by a pipe.
                SearchMetaDataString = string.Format("{0}|{1}", template.Amount.ToAmountStringWithCurrencySymbol(template.Currency.DisplayString), template.Name);
            }
        }

        public Remittee(Account account, AccountViewConfig accountViewConfig) : this()
        {
            if (account != null)
            {
                RemitteeType = RemitteeType.Transfer;
                // Falls back to the account name when no display name is set, while Name takes the
                // owner name instead.
                DisplayName = string.IsNullOrEmpty(account.DisplayName) ? account.Name : account.DisplayName;
                Name = account.OwnerName;
                Iban = account.Iban;
                SourceModelObjectId = account.Id.Value;
                LastUsedInRemittance = account.LastUsedInRemittance;
                _accountViewConfig = accountViewConfig;
            }
        }

        public Remittee(ManuallyEnteredRemittee remittee) : this()
        {
            if (remittee != null)
            {
                RemitteeType = RemitteeType.ManuallyEntered;
                DisplayName = remittee.Name;
                Name = remittee.Name;
                Iban = remittee.Iban;
                SourceModelObjectId = remittee.Id.Value;
                LastUsedInRemittance = remittee.LastUsedInRemittance;
            }
        }

        public string SearchMetaDataString
        {
            get { return _searchMetaDataString; }
            set { _searchMetaDataString = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Iban
        {
            get { return _iban; }
            set { _iban = value; }
        }

        public RemitteeType RemitteeType
        {
            get { return _remitteeType; }
            set { _remitteeType = value; }
        }

        public int SourceModelObjectId
        {
            get { return _sourceModelObjectId; }
            set { _sourceModelObjectId = value; }
        }

        public DateTime LastUsedInRemittance
        {
            get { return _lastUsedInRemittance; }
            set { _lastUsedInRemittance = value.ToDateTimeInUtc(DateTimeKind.Utc); }
        }

        #region IComparable implementation

        public int CompareTo(object obj)
        {
            // A null or non-Remittee argument returns -1, which places this instance first.
            var compareRemittee = obj as Remittee;

            if (compareRemittee == null)
                return -1;

            if (_accountViewConfig != null && compareRemittee._accountViewConfig != null)
            {
                // The result is negated so that a visible entry sorts before a hidden one, because
                // true compares greater than false. When visibility is equal, entries are ordered
                // by ascending Weight.
                var visibilityResult = -1 * _accountViewConfig.IsVisible.CompareTo(compareRemittee._accountViewConfig.IsVisible);
                if (visibilityResult == 0)
                    return _accountViewConfig.Weight.CompareTo(compareRemittee._accountViewConfig.Weight);

                return visibilityResult;
            }

            // The result is negated so that more recent use sorts first. For example, a remittee
            // used yesterday precedes one used last month.
            if (LastUsedInRemittance != compareRemittee.LastUsedInRemittance)
                return -1 * LastUsedInRemittance.CompareTo(compareRemittee.LastUsedInRemittance);

            // When last-use times are equal, the kinds rank manually entered first, then template,
            // then transfer. Two remittees of the same kind fall through to the display name.
            if (RemitteeType == RemitteeType.ManuallyEntered && (compareRemittee.RemitteeType == RemitteeType.Template || compareRemittee.RemitteeType == RemitteeType.Transfer))
                return -1;

            if (RemitteeType == RemitteeType.Template && compareRemittee.RemitteeType == RemitteeType.Transfer)
                return -1;

            if (compareRemittee.RemitteeType == RemitteeType.ManuallyEntered && (RemitteeType == RemitteeType.Template || RemitteeType == RemitteeType.Transfer))
                return 1;

            if (compareRemittee.RemitteeType == RemitteeType.Template && RemitteeType == RemitteeType.Transfer)
                return 1;

            // A null display name puts this instance first. A non-null name compared with a null
            // one sorts after it, because string comparison ranks null lowest.
            if (DisplayName == null)
                return -1;

            return DisplayName.CompareTo(compareRemittee.DisplayName);
        }

        #endregion
    }
}
