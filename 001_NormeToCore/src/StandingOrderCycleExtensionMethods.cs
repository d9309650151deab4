/*
 * Turns standing order cycles into localized labels. Month cycles of 1, 3, 6 or 12 and week cycles
 * of 1, 2, 4 or 8 map to named resources. Any other length of those units gets an "every n" format
 * string, and any other time unit gets an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NormeTo.Core
{
	public static class StandingOrderCycleExtensionMethods
	{
		public static String ToDisplayString(this StandingOrderCycle standingOrderCycle)
		{
			switch(standingOrderCycle.TimeUnit)
			{
			case StandingOrderTimeUnit.Month:
				switch(standingOrderCycle.CycleLength)
				{
				case 1:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_monthly");
				case 3:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_quarterly");
				case 6:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_halfyearly");
				case 12:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_yearly");
				default:
					// Catches lengths without a named label, e.g. a 2-month cycle, and inserts the
					// count into the resource format.
					return String.Format(QuasaDex.Resources.Core.NMResources.GetString("standing_order_every_months"), standingOrderCycle.CycleLength);
				}
			case StandingOrderTimeUnit.Week:
				switch(standingOrderCycle.CycleLength)
				{
				case 1:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_weekly");
				case 2:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_twoweekly");
				case 4:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_fourweekly");
				case 8:
					return QuasaDex.Resources.Core.NMResources.GetString("standing_order_eightweekly");
				default:
					return String.Format(QuasaDex.Resources.Core.NMResources.GetString("standing_order_every_weeks"), standingOrderCycle.CycleLength);
				}
			// Any time unit besides Month and Week yields an empty label instead of an exception.
			default:
				return String.Empty;
			}
		}

		/// <summary>
		/// A null list gives an empty list; otherwise each cycle's label is added in the list's
		/// order.
		/// </summary>
		public static IList<String> ToDisplayStrings(this IList<StandingOrderCycle> standingOrderCycles)
		{
			var displayStrings = new List<String>();

			if (standingOrderCycles == null)
				return displayStrings;

			foreach(var standingOrderCycle in standingOrderCycles)
			{
				displayStrings.Add(standingOrderCycle.ToDisplayString());
			}

			return displayStrings;
		}
	}
}
