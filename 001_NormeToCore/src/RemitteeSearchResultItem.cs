/*
 * Wraps a Remittee for a search result list. Name, display name and IBAN read and write straight
 * through to the wrapped object and raise a change notification, while the hint text and the
 * new-remittee flag live on the item itself.
 */
namespace NormeTo.Core
{
	public class RemitteeSearchResultItem : ViewItem
	{
		private Remittee _remitee;
		private string _hintText;
		private bool _isNewRemitteeItem;

		public RemitteeSearchResultItem (Remittee remitee)
		{
			_remitee = remitee;
		}

		public Remittee Remittee {
			get {
				return _remitee;
			}
		}

		public string DisplayName {
			get {
				return Remittee.DisplayName;
			}
			set {
				Remittee.DisplayName = value;
				RaisePropertyChanged ("DisplayName");
			}
		}

		public string Name {
			get {
				return Remittee.Name;
			}
			set {
				Remittee.Name = value;
				RaisePropertyChanged ("Name");
			}
		}

		public string Iban {
			get {
				// Only the getter formats the IBAN for reading; the setter stores the given text
				// unchanged on the Remittee.
				return Remittee.Iban.ToReadableIban ();
			}
			set {
				Remittee.Iban = value;
				RaisePropertyChanged ("Iban");
			}
		}

		public string HintText {
			get {
				return _hintText;
			}
			set {
				_hintText = value;
				RaisePropertyChanged ("HintText");
			}
		}

		public bool IsNewRemitteeItem {
			get {
				return _isNewRemitteeItem;
			}
			set {
				_isNewRemitteeItem = value;
				RaisePropertyChanged ("IsNewRemitteeItem");
			}
		}

		public RemitteeType RemitteeType {
			get {
				return _remitee.RemitteeType;
			}
		}
	}
}
