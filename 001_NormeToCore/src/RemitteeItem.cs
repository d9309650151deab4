using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class RemitteeItem : AbstractNewRemittanceItem, IResettable
	{
		string displayName ;
		string name;
		string iban ;

		public RemitteeItem ()
		{
		}

		/// <summary>
		/// Gets a value indicating whether this instance has value changed.
		/// </summary>
		/// <value><c>true</c> if this instance has value changed; otherwise, <c>false</c>.</value>
		public bool HasValueChanged {
			get {

				// Only DisplayName and Iban count here; a Name entered alone reports no change.
				if (string.IsNullOrEmpty (DisplayName) && string.IsNullOrEmpty (Iban)) 
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// The out part. 
		/// <para>Allows replacement of chars that aren't allowed in transfers</para>
		/// </summary>
		public string DisplayName {
			get {
				return displayName;
			}
			set{

				// Invalid characters are not rejected. The value is stored with non-SEPA
				// characters replaced, and the user is told by a toast.
				if (Mvx.Resolve<ISepaCharacterCheckService> ().IsValidSepaString (value)) 
                {
					displayName = value;
				} 
                else 
                {
					displayName = Mvx.Resolve<ISepaCharacterCheckService> ().ReplaceNonSepaCharacters (value);
					Mvx.Resolve<IToastService> ().ShowToast (NMResources.GetString ("new_remittance_char_is_replaced_alert_text"));
				}
				RaisePropertyChanged (() => DisplayName);
				RaiseValueChanged ();
			}
		}

		/// <summary>
		/// The in part. 
		/// <para>Allows replacement of chars that aren't allowed in transfers</para>
		/// </summary>
		public string Name {
			get {

				return name;
			}
			set {
				if (!Mvx.Resolve<ISepaCharacterCheckService> ().IsValidSepaString (value)) 
				{
					Mvx.Resolve<IToastService> ().ShowToast (NMResources.GetString ("new_remittance_char_is_replaced_alert_text"));
					name = Mvx.Resolve<ISepaCharacterCheckService>().ReplaceNonSepaCharacters(value);

				} else {
					name = value;

				}
				RaisePropertyChanged (() => Name);
				RaiseValueChanged ();
			}
		}

		public string Iban {
			get {

				return iban;
			}
			set {
				iban = value;
				RaisePropertyChanged (() => Iban);
				RaiseValueChanged ();
			}
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			// Assigns through the setters, so the usual notifications fire. Name is not cleared.
			DisplayName = string.Empty;
			Iban = string.Empty;
		}
	}
}
