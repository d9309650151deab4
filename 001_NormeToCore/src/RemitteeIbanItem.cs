/*
 * Holds the IBAN text of a new remittance, starting at "DE"; each assignment raises the Value
 * notifications, and Reset puts "DE" back.
 */
using System;
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class RemitteeIbanItem : AbstractNewRemittanceItem, IResettable
	{
		private string _value;

		public RemitteeIbanItem()
		{
			_value = "DE";
		}

		public bool HasValueChanged {
			get {
				// Null, empty or the bare "DE" prefix all count as unchanged.
				return !String.IsNullOrEmpty (Value) && Value != "DE";
			}
		}

		public string HintText {
			get {
				return NMResources.GetString ("new_remittance_iban");
			}
		}

		public string Value {
			get {
				return _value;
			}
			set {
				_value = value;
				RaisePropertyChanged ("Value");
				RaiseValueChanged ();
			}
		}

		public void Reset ()
		{
			Value = "DE";
		}
	}
}
