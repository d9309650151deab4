/*
 * Holds an optional last execution date for a standing order, where default(DateTime) means that
 * no date is set. Setting Value stores it through a UTC conversion and raises notifications for
 * the value, its display text and HasLastExecutionDate; Reset clears it back to the default.
 */
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class StandingOrderLastExecutionItem : AbstractNewRemittanceItem, IResettable
	{
		private System.DateTime _value;

		public StandingOrderLastExecutionItem()
		{
		}

		public bool HasValueChanged {
			get {
				return Value != default(System.DateTime);
			}
		}

		public string HintText {
			get {
				return NMResources.GetString ("new_remittance_standingorderlastexecution");
			}
		}

		public System.DateTime Value {
			get {
				return _value;
			}
			set {
				_value = DateTimeExtensionMethods.ToDateTimeInUtc (value, System.DateTimeKind.Utc);
				RaisePropertyChanged ("Value");
				RaisePropertyChanged (() => DateDisplayStringInLocalTime);
				RaisePropertyChanged (() => HasLastExecutionDate);
				RaiseValueChanged ();
			}
		}

		public string DateDisplayStringInLocalTime {
			get {
				if (Value != default(System.DateTime)) {
					// The date is shown in local time; when no date is set, a resource placeholder
					// is shown instead.
					return Value.ToGermanDateOnlyStringWithLeadingZerosInLocalTime ();
				} else {
					return NMResources.GetString ("new_remittance_standingorderlastexecution_empty_value_string");
				}
			}
		}
		public MvvmCross.Core.ViewModels.IMvxCommand ResetCommand {
			get {
				// A new command is built on each read, and invoking it calls Reset.
				return new MvvmCross.Core.ViewModels.MvxCommand (() => Reset ());
			}
		}


		public bool HasLastExecutionDate {

			get {
				return Value != default(System.DateTime) ? true : false;
			}
		}


		public void Reset ()
		{
			Value = default(System.DateTime);
		}
	}
}
