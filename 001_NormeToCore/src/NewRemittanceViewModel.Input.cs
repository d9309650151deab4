/*
 * Holds the starting values for a new remittance screen and turns some of them into plain stored
 * values. The amount is kept as formatted text, and dates are kept as ISO 8601 strings in UTC.
 * Typed values are rebuilt from these strings each time a derived property is read. The standing
 * order cycle is split into a time unit and a length, with -1 marking that there is no cycle.
 * ExternalInput is a separate holder with settable remittee, usage and amount values and a flag.
 */
using System;
using QuasaDex.Core.Core;
using DDBAC.Net;
using System.Security.Cryptography.X509Certificates;
using QuasaDex.Misc.Core;
using DDBAC.Net.FinTS;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core {
	public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
	{

		public partial class Input
		{
			/// <summary>
			/// Every property here has a private setter, so in the shown code the values are
			/// assigned only by the constructor.
			/// </summary>
			public NewRemittanceInputMode InputMode { get; private set; }
			public int SourceModelObjectId { get; private set; }
			public int RemitterAccountId { get; private set; }
			/// <summary>
			/// Only a positive id counts as present, so 0 or a negative id means there is no
			/// remitter account.
			/// </summary>
			public bool HasRemitterAccountId { get { return RemitterAccountId > 0; } }
			public string AmountString { get; private set; }
			/// <summary>
			/// The amount is parsed from AmountString on every read. If the text is null or does
			/// not parse, TryParse leaves v at 0, so the result is 0.
			/// </summary>
			public decimal Amount { get { decimal v; decimal.TryParse (AmountString, out v); return v; } }
			public string RemitteeDisplayName { get; private set; }
			public string RemitteeName { get; private set; }
			public string RemitteeIban { get; private set; }
			public string IntendedUse { get; private set; }
			public string DateOfOrderIso8601String { get; private set; }
			public DateTime DateOfOrder { get { return DateOfOrderIso8601String.ToDateTimeFromIso8601String (); } }
			public bool HasDateOfOrder { get { return DateOfOrder != default(DateTime); } }
			public bool IsInstantPaymentOptionEnabled { get; private set; }
			public bool AreStandingOrderOptionsEnabled { get; private set; }
			public StandingOrderTimeUnit StandingOrderTimeUnit { get; private set; }
			public int StandingOrderCycleLength { get; private set; }
			/// <summary>
			/// Builds a new cycle object on each read, and only when the length is positive. The
			/// constructor's -1 for a missing cycle makes this return null.
			/// </summary>
			public StandingOrderCycle StandingOrderCycle { get { return StandingOrderCycleLength > 0 ? new StandingOrderCycle (StandingOrderTimeUnit, StandingOrderCycleLength) : null; } }
			public string LastExecutionIso8601String { get; private set; }
			public DateTime LastExecutionDate { get { return LastExecutionIso8601String.ToDateTimeFromIso8601String (); } }
			public string TemplateName { get; private set; }

			public NewRemittanceRemitteeStyle RemitteeStyle { get; private set; }

			public Input (NewRemittanceInputMode inputMode, int sourceModelObjectId, int remitterAccountId, decimal amount, 
				string remitteeDisplayName, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder, 
				bool enableInstantPaymentOptions, bool enableStandingOrderOptions, StandingOrderCycle standingOrderCycle,
				DateTime lastExecutionDate, string templateName, NewRemittanceRemitteeStyle remitteeStyle)
			{
				InputMode = inputMode;
				SourceModelObjectId = sourceModelObjectId;
				RemitterAccountId = remitterAccountId;
				RemitteeDisplayName = remitteeDisplayName;
				RemitteeName = remitteeName;
				RemitteeIban = remitteeIban;
				IntendedUse = intendedUse;
				IsInstantPaymentOptionEnabled = enableInstantPaymentOptions;
				AreStandingOrderOptionsEnabled = enableStandingOrderOptions;
				RemitteeStyle = remitteeStyle;
				// string.Format uses the current culture here, and the TryParse in Amount parses
				// with it too, so the two sides match. For example, 12.50m becomes "12.50" where
				// '.' is the decimal separator.
				AmountString = string.Format ("{0}", amount);
				DateOfOrderIso8601String = dateOfOrder.ToIso8601StringInUtc ();
				StandingOrderTimeUnit = standingOrderCycle != null ? standingOrderCycle.TimeUnit : default(StandingOrderTimeUnit);
				StandingOrderCycleLength = standingOrderCycle != null ? standingOrderCycle.CycleLength : -1;
				LastExecutionIso8601String = lastExecutionDate.ToIso8601StringInUtc ();
				TemplateName = templateName;
			}

			/// <summary>
			/// string.Format never returns null, so any instance built by the shown constructor has
			/// a non-null AmountString and reports false here.
			/// </summary>
			public bool IsEmpty
			{
				get { 
					return (InputMode == NewRemittanceInputMode.NewRemittance
						&& SourceModelObjectId == 0
						&& RemitterAccountId == 0
						&& AmountString == null
						&& RemitteeName == null
						&& RemitteeIban == null
						&& IntendedUse == null
						&& DateOfOrderIso8601String == null
						&& StandingOrderTimeUnit == 0
						&& StandingOrderCycleLength == 0
						&& StandingOrderCycle == null
						&& LastExecutionIso8601String == null
						&& TemplateName == null
						&& RemitteeStyle == NewRemittanceRemitteeStyle.Unknown);
				}
			}
		}

		public partial class ExternalInput
		{
			public string RemitteeName { get; set; }
			public string RemitteeIban { get; set; }
			public string IntendUse { get; set; }
			public decimal Amount { get; set; }
			public bool IsEldarelExtraction { get; set; }
		}


	}
}
