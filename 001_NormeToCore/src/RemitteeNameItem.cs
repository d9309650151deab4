/*
 * Holds the remittee name for a new remittance. The Value setter only stores text that passes the
 * SEPA character check; otherwise it keeps the previous name and shows a toast. Reset sends an
 * empty string through the same setter, and HasValueChanged reports whether any name is stored.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	public class RemitteeNameItem : AbstractNewRemittanceItem, IResettable
	{
		private string remitteeName;

		public RemitteeNameItem ()
		{
		}

		public bool HasValueChanged {
			get {
				return !string.IsNullOrEmpty(Value) ;
			}
		}
			
		/// <summary>
		/// Gets the hint text. (Value is prefixed with a text)
		/// </summary>
		/// <value>The hint text.</value>
		public string HintText 
		{
			get 
			{
				return NMResources.GetString ("new_remittance_remittee");
			}
		}

		public string Value {
			get {
				return remitteeName;
			}
			set {
				// Invalid input is dropped rather than sanitized, but both notifications below
				// still fire, so bound views re-read the unchanged old value.
				if (Mvx.Resolve<ISepaCharacterCheckService> ().IsValidSepaString (value)) 
                {
					remitteeName = value;
				}
                else
                {
					Mvx.Resolve<IToastService> ().ShowToast (NMResources.GetString ("new_remittance_char_is_invalid_alert_text"));
				}
				RaisePropertyChanged (() => Value);
				RaiseValueChanged ();
			}
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			Value = string.Empty;
		}
	}
}
