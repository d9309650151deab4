using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Core.Core;
using QuasaDex.Security;
using DDBAC.Net;
using DDBAC.Net.Services;
using QuasaDex.Resources.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class TemplateNameItem : AbstractNewRemittanceItem, IResettable
	{
		#region variables

		private string value;

		#endregion

		#region c'tor

		public TemplateNameItem ()
		{
            // set default values
            this.value = string.Empty;
		}

		#endregion

		#region public IResettable methods

		/// <summary>
		/// Gets a value indicating whether this <see cref="NormeTo.Core.TemplateNameItem"/> has value changed.
		/// </summary>
		/// <value><c>true</c> if has value changed; otherwise, <c>false</c>.</value>
		public bool HasValueChanged
		{
			get
			{
				// Any non-empty value counts as changed, because both the c'tor and Reset start
				// from an empty string.
				return !string.IsNullOrEmpty (value);
			}
		}

		/// <summary>
		/// Gets the hint text.
		/// </summary>
		/// <value>The hint text.</value>
		public string HintText
		{
			get
			{
                return NMResources.GetString("new_remittance_templatename");
			}
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
                // An invalid string is rejected and the old value kept, but both notifications
                // below still fire, so bindings re-read the unchanged value.
                if (!Mvx.Resolve<ISepaCharacterCheckService> ().IsValidSepaString (value))
                {
                    // Ausgabe an User.
                    Mvx.Resolve<IToastService>().ShowToast(
                        NMResources.GetString("new_remittance_char_is_invalid_alert_text")
                    );
                }
                else
                {
                    this.value = value;
                }

				RaisePropertyChanged ("Value");

				RaiseValueChanged ();
			}
		}

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset()
		{
			// Goes through the setter, so the SEPA check and both notifications apply here too.
			Value = string.Empty;
		}

		#endregion


	}
}
