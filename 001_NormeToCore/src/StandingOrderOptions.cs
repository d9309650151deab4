/*
 * Holds the weekday and month-day choices, the allowed cycle lengths per time unit, and the lead
 * times for standing orders. It is filled either from lists or from coded strings, which the
 * private converters turn into int lists. For those strings, null or empty gives an empty list, a
 * wildcard code expands to a fixed set, and anything else is passed to ToIntsFromStringOfInts.
 * GetCycles then pairs the non-empty day lists with their cycle lengths to produce
 * StandingOrderCycle values.
 */
using System;
using System.Collections.Generic;


namespace NormeTo.Core
{
	public class StandingOrderOptions
	{
		/// <summary>
		/// A string equal to one of these wildcard codes expands to a preset list for that field
		/// instead of being parsed.
		/// </summary>
		public const string AnyDayOfWeekString = "0";
		public const string AnyDayOfMonthString = "00";
		public const string AnyCycleLengthForWeekString = "00";

		public const string AnyCycleLengthForMonthString = "00";

		/// <summary>
		/// Month-day codes for the third last, second last and last day of a month, placed above
		/// the ordinary day numbers.
		/// </summary>
		public const string ThirdlastDayOfMonthString = "97";
		public const int ThirdLastDayOfMonthInt = 97;
		public const string SecondLastDayOfMonthString = "98";
		public const int SecondLastDayOfMonthInt = 98;
		public const string LastDayOfMonthString = "99";
		public const int LastDayOfMonthInt = 99;

		IList<int> _daysOfWeek, _daysOfMonth, _cycleLengthsForWeeks, _cycleLengthsForMonths;

		int _minLeadTime, _maxLeadTime;

		public StandingOrderOptions()
		{
			DaysOfWeek = new List<int>();
			DaysOfMonth = new List<int>();
			CycleLengthsForWeeks = new List<int>();
			CycleLengthsForMonths = new List<int>();

			MinLeadTime = 0;
			MaxLeadTime = 0;
		}

		/// <summary>
		/// this() first builds empty lists, and the arguments then replace them as given, so null
		/// lists can be stored; GetCycles tolerates null.
		/// </summary>
		public StandingOrderOptions(IList<int> daysOfWeek, IList<int> daysOfMonth, IList<int> cycleLengthsForWeeks, IList<int> cycleLengthsForMonths, int minLeadTime, int maxLeadTime)
			:this()
		{
			DaysOfWeek = daysOfWeek;
			DaysOfMonth = daysOfMonth;
			CycleLengthsForWeeks = cycleLengthsForWeeks;
			CycleLengthsForMonths = cycleLengthsForMonths;

			MinLeadTime = minLeadTime;
			MaxLeadTime = maxLeadTime;
		}

		public StandingOrderOptions(string daysOfWeekDDBACString, string daysOfMonthDDBACString, string cycleLengthsForWeeksDDBACString, string cycleLengthsForMonthsDDBACString, int minLeadTime, int maxLeadTime)
			:  this()
		{
			DaysOfWeek = ToDaysOfWeekInt(daysOfWeekDDBACString);
			DaysOfMonth = ToDaysOfMonthInt(daysOfMonthDDBACString);
			CycleLengthsForWeeks = ToCycleLengthsForWeeksInt(cycleLengthsForWeeksDDBACString);
			CycleLengthsForMonths = ToCycleLengthsForMonthsInt(cycleLengthsForMonthsDDBACString);

			MinLeadTime = minLeadTime;
			MaxLeadTime = maxLeadTime;
		}

		public IList<int> DaysOfWeek
		{
			get { return _daysOfWeek; }
			set { _daysOfWeek = value; }
		}

		public IList<int> DaysOfMonth
		{
			get { return _daysOfMonth; }
			set { _daysOfMonth = value; }
		}

		public IList<int> CycleLengthsForWeeks
		{
			get { return _cycleLengthsForWeeks; }
			set { _cycleLengthsForWeeks = value; }
		}

		public IList<int> CycleLengthsForMonths
		{
			get { return _cycleLengthsForMonths; }
			set { _cycleLengthsForMonths = value; }
		}

		public int MinLeadTime
		{
			get { return _minLeadTime; }
			set { _minLeadTime = value; }
		}

		public int MaxLeadTime
		{
			get { return _maxLeadTime; }
			set { _maxLeadTime = value; }
		}

		/// <summary>
		/// Builds one cycle per listed length for each unit whose day list is non-empty, weeks
		/// before months. For example, DaysOfWeek {1}, CycleLengthsForWeeks {1, 2} and no month
		/// days give Week/1 and Week/2. A length of zero or less makes the StandingOrderCycle
		/// constructor throw ArgumentException.
		/// </summary>
		public IList<StandingOrderCycle> GetCycles()
		{
			var cycles = new List<StandingOrderCycle>();

			if (DaysOfWeek != null && DaysOfWeek.Count > 0 &&
			    CycleLengthsForWeeks != null)
			{
				foreach (var cl in CycleLengthsForWeeks)
					cycles.Add(new StandingOrderCycle(StandingOrderTimeUnit.Week, cl));
			}

			if (DaysOfMonth != null && DaysOfMonth.Count > 0 &&
			    CycleLengthsForMonths != null)
			{
				foreach (var cl in CycleLengthsForMonths)
					cycles.Add(new StandingOrderCycle(StandingOrderTimeUnit.Month, cl));
			}

			return cycles;
		}

		IList<int> ToDaysOfWeekInt(string ddbacFormattedDaysOfWeek)
		{
			// Null or empty means no weekdays, which later keeps GetCycles from creating any
			// weekly cycle.
			if (String.IsNullOrEmpty(ddbacFormattedDaysOfWeek))
			{
				return new List<int>();
			}
			if (ddbacFormattedDaysOfWeek.Equals(AnyDayOfWeekString))
			{
				return new List<int>
				{
					1,
					2,
					3,
					4,
					5,
					6,
					7
				};
			}

			return ddbacFormattedDaysOfWeek.ToIntsFromStringOfInts(1);
		}

		IList<int> ToDaysOfMonthInt(string ddbacFormattedDaysOfMonth)
		{
			if (String.IsNullOrEmpty(ddbacFormattedDaysOfMonth))
			{
				return new List<int>();
			}
			// The wildcard gives 1 to 30 plus 97, 98 and 99, which is 33 values; 31 is not among
			// them.
			if (ddbacFormattedDaysOfMonth.Equals(AnyDayOfMonthString))
			{
				var doms = new List<int>();
				for (int i = 1; i <= 30; i++)
					doms.Add(i);
				doms.Add(ThirdLastDayOfMonthInt);
				doms.Add(SecondLastDayOfMonthInt);
				doms.Add(LastDayOfMonthInt);

				return doms;
			}

			return ddbacFormattedDaysOfMonth.ToIntsFromStringOfInts(2);
		}

		IList<int> ToCycleLengthsForWeeksInt(string ddbacFormattedCycleLengths)
		{
			if (String.IsNullOrEmpty(ddbacFormattedCycleLengths))
			{
				return new List<int>();
			}
			// Unlike the day wildcards, the cycle-length wildcard is a fixed subset: 1, 2, 4 and 8
			// weeks.
			if (ddbacFormattedCycleLengths.Equals(AnyCycleLengthForWeekString))
			{
				return new List<int>
				{
					1,
					2,
					4,
					8
				};
			}
			return ddbacFormattedCycleLengths.ToIntsFromStringOfInts(2);
		}

		IList<int> ToCycleLengthsForMonthsInt(string ddbacFormattedCycleLengths)
		{
			if (String.IsNullOrEmpty(ddbacFormattedCycleLengths))
			{
				return new List<int>();
			}
			// The month wildcard likewise yields only 1, 2, 3, 6 and 12 months.
			if (ddbacFormattedCycleLengths.Equals(AnyCycleLengthForMonthString))
			{
				return new List<int>
				{
					1,
					2,
					3,
					6,
					12
				};
			}

			return ddbacFormattedCycleLengths.ToIntsFromStringOfInts(2);
		}
	}
}
