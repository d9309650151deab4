/*
 * Computes execution dates for recurring orders that run on a weekly or monthly cycle. The
 * options-taking constructor validates and sorts the options into a copy kept in a private field,
 * and every query reads that copy. GetNextValidDateForDate looks inside a lead-time window after a
 * start date for a day that matches the configured weekdays or days of the month. It searches
 * forward first, then backward. GetNextValidLastExecutionDateForDate steps from a start date by
 * whole weeks or months and returns the execution that falls on, or most recently before, a given
 * date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NormeTo.Core
{
	public class StandingOrderCalculator
	{
		/// <summary>
		/// Day-of-month codes 97, 98 and 99 stand for the third-last, second-last and last day of a
		/// month. They sit above 31, so they can be stored in the same list as real day numbers.
		/// </summary>
		public const string AnyDayOfWeekString = "0";
		public const int AnyDayOfWeekInt = 0;
		public const string AnyDayOfMonthString = "0";
		public const int AnyDayOfMonthInt = 0;
		public const string ThirdlastDayOfMonthString = "97";
		public const int ThirdLastDayOfMonthInt = 97;
		public const string SecondLastDayOfMonthString = "98";
		public const int SecondLastDayOfMonthInt = 98;
		public const string LastDayOfMonthString = "99";
		public const int LastDayOfMonthInt = 99;

		/// <summary>
		/// Holds the validated, ascending-sorted options and is set only by the options-taking
		/// constructor.
		/// </summary>
		private StandingOrderOptions _standingOrderCycleOptions;

		public StandingOrderCalculator()
		{
		}

		public StandingOrderCalculator(StandingOrderOptions standingOrderCycleOptions)
		{
			// Normalization throws ArgumentException on any out-of-range value, so an instance
			// built here holds only validated lists.
			_standingOrderCycleOptions = NormalizeStandingOrderOptions(standingOrderCycleOptions);
		}

		/// <summary>
		/// The window runs from startDate+MinLeadTime to startDate+MaxLeadTime, both ends included.
		/// With leads 2 and 10 and date = start+1, date is raised to start+2 and days
		/// start+2..start+10 are scanned forward. Returns DateTime.MinValue when the unit has no
		/// configured days or no day in the window matches.
		/// </summary>
		public DateTime GetNextValidDateForDate(DateTime date, DateTime startDate, StandingOrderTimeUnit timeUnit)
		{
			DateTime minPossibleTodo;
			DateTime maxPossibleTodo;
			DateTime result;

			if (!IsValidLastExecutionCycleEnd(timeUnit))
			{
				return DateTime.MinValue;
			}

			minPossibleTodo = startDate.AddDays(_standingOrderCycleOptions.MinLeadTime);
			maxPossibleTodo = startDate.AddDays(_standingOrderCycleOptions.MaxLeadTime);

			if (date < minPossibleTodo)
			{
				date = minPossibleTodo;
			}

			// The forward scan runs only when date is strictly before the window end. If it finds
			// nothing, the backward loop below returns the latest match between the window start
			// and date.
			if (date < maxPossibleTodo)
			{
				result = date;

				while (result <= maxPossibleTodo)
				{
					if (DoesDateFulfillDateCriteria(result, timeUnit))
					{
						return result;
					}

					result = result.AddDays(1);
				}
			}

			// A date past the window end is pulled back, so the backward scan starts on the last
			// allowed day.
			if (date > maxPossibleTodo)
			{
				date = maxPossibleTodo;
			}

			while (date >= minPossibleTodo)
			{
				if (DoesDateFulfillDateCriteria(date, timeUnit))
				{
					return date;
				}

				date = date.AddDays(-1);
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Requires startDate itself to match the criteria and both the day list and the
		/// cycle-length list for the unit to be non-empty. If startDate is after date, the loop
		/// never runs and MinValue is returned. Example: monthly, cycle 1, 99 configured, start
		/// 2023-01-31, date 2023-03-15. The steps are Jan 31 → Feb 28 → Mar 31, which is past the
		/// date, so Feb 28 is returned.
		/// </summary>
		public DateTime GetNextValidLastExecutionDateForDate(DateTime date, DateTime startDate,
			StandingOrderTimeUnit timeUnit, int cycleLength)
		{
			int plusMonths;
			DateTime lastExecution;
			DateTime nextExecution;
			Func<DateTime, int, int, DateTime> advanceDates;

			if (!DoesDateFulfillDateCriteria(startDate, timeUnit))
			{
				return DateTime.MinValue;
			}

			if (!IsValidLastExecutionCycle(timeUnit))
			{
				return DateTime.MinValue;
			}

			// Despite its name, this holds the anchor day used to re-place each monthly step.
			// Weekly steps ignore it.
			plusMonths = DeterminePlusMonths(startDate);

			if (timeUnit == StandingOrderTimeUnit.Month && plusMonths < 0)
			{
				return DateTime.MinValue;
			}

			advanceDates = DetermineAdvanceDatesFunction(timeUnit);
			lastExecution = startDate;

			// Only calendar days are compared, so the time of day never affects the walk, but the
			// returned value keeps startDate's time.
			while (lastExecution.Date <= date.Date)
			{
				nextExecution = advanceDates(lastExecution, cycleLength, plusMonths);

				if (nextExecution.Date == date.Date)
				{
					return nextExecution;
				}

				if (nextExecution.Date > date.Date)
				{
					return lastExecution;
				}

				lastExecution = nextExecution;
			}

			return DateTime.MinValue;
		}

		public DateTime GetNextValidLastExecutionDateForDate(DateTime date, DateTime startDate, StandingOrderCycle standingOrderCycle)
		{
			return GetNextValidLastExecutionDateForDate(date, startDate, standingOrderCycle.TimeUnit, standingOrderCycle.CycleLength);
		}

		/// <summary>
		/// Each list is checked and then copied in ascending order. A MinLeadTime of 0 passes, and
		/// equal lead times give a one-day window.
		/// </summary>
		private StandingOrderOptions NormalizeStandingOrderOptions(StandingOrderOptions options)
		{
			IList<int> daysOfWeek = NormalizeDaysOfWeek(options.DaysOfWeek);
			if (daysOfWeek == null)
			{
				throw new ArgumentException("daysOfWeek must only contain values from 1 to 7");
			}

			IList<int> daysOfMonth = NormalizeDaysOfMonth(options.DaysOfMonth);
			if (daysOfMonth == null)
			{
				throw new ArgumentException(string.Format("daysOfMonth must only contain values from 1 to 31 and {0}, {1} or {2}",
					ThirdLastDayOfMonthInt, SecondLastDayOfMonthInt, LastDayOfMonthInt));
			}

			IList<int> cycleLengthsForWeeks = NormalizedCycleLengthsForWeeks(options.CycleLengthsForWeeks);
			if (cycleLengthsForWeeks == null)
			{
				throw new ArgumentException("cycleLengthsForWeeks must only contain values from 1 to 52");
			}

			IList<int> cycleLengthsForMonths = NormalizedCycleLengthsForMonths(options.CycleLengthsForMonths);
			if (cycleLengthsForMonths == null)
			{
				throw new ArgumentException("cycleLengthsForMonths must only contain values from 1 to 12");
			}

			if (options.MinLeadTime < 0)
			{
				throw new ArgumentException("MinLeadTime must be greater than 0");
			}

			if (options.MaxLeadTime < options.MinLeadTime)
			{
				throw new ArgumentException("MaxLeadTime must be greater or equal to MinLeadTime");
			}

			return new StandingOrderOptions(daysOfWeek, daysOfMonth, cycleLengthsForWeeks, cycleLengthsForMonths,
				options.MinLeadTime, options.MaxLeadTime);
		}

		/// <summary>
		/// A null return signals an out-of-range entry. Duplicates are kept. An empty list is
		/// accepted here but makes later queries return MinValue.
		/// </summary>
		private IList<int> NormalizeDaysOfWeek(IList<int> daysOfWeek)
		{
			foreach (int day in daysOfWeek)
			{
				if ((day < 1) || (day > 7))
					return null;
			}

			return daysOfWeek.OrderBy(d => d).ToList();
		}

		/// <summary>
		/// Real days 1..31 are accepted even where a month is shorter. Day 31 then never matches in
		/// a 30-day month, because matching compares date.Day directly.
		/// </summary>
		private IList<int> NormalizeDaysOfMonth(IList<int> daysOfMonth)
		{
			foreach (int day in daysOfMonth)
			{
				if (day < 1)
					return null;

				if ((day > 31) && (day != LastDayOfMonthInt) &&
				    (day != SecondLastDayOfMonthInt) && (day != ThirdLastDayOfMonthInt))
					return null;
			}

			return daysOfMonth.OrderBy(d => d).ToList();
		}

		private IList<int> NormalizedCycleLengthsForWeeks(IList<int> cycleLengths)
		{
			foreach (int cycleLength in cycleLengths)
			{
				if (cycleLength < 1)
					return null;

				if (cycleLength > 52)
					return null;
			}

			return cycleLengths.OrderBy(l => l).ToList();
		}

		private IList<int>NormalizedCycleLengthsForMonths(IList<int> cycleLengths)
		{
			foreach (int cycleLength in cycleLengths)
			{
				if (cycleLength < 1)
					return null;

				if (cycleLength > 12)
					return null;
			}

			return cycleLengths.OrderBy(l => l).ToList();
		}

		/// <summary>
		/// Month-end codes are tested before plain day numbers. For example, 2023-02-28 matches
		/// when either 99 or 28 is configured.
		/// </summary>
		private bool DoesDateFulfillDateForMonth(DateTime date)
		{
			if (IsDateTheLastDayOfTheMonth(date) && DoesDaysOfMonthContainLastDay())
			{
				return true;
			}

			if (IsDateTheSecondLastDayOfTheMonth(date) && DoesDaysOfMonthContainSecondLastDay())
			{
				return true;
			}

			if (IsDateTheThirdLastDayOfTheMonth(date) && DoesDaysOfMonthContainThirdLastDay())
			{
				return true;
			}

			return _standingOrderCycleOptions.DaysOfMonth.Contains(date.Day);
		}

		private bool DoesDateFulfillDateCriteria(DateTime date, StandingOrderTimeUnit timeUnit)
		{
			if (timeUnit == StandingOrderTimeUnit.Week)
			{
				return DoesDateFulfillDateForWeek(date);
			}

			if (timeUnit == StandingOrderTimeUnit.Month)
			{
				return DoesDateFulfillDateForMonth(date);
			}

			return false;
		}

		/// <summary>
		/// The extension maps DayOfWeek to 1 for Monday through 7 for Sunday, the same range the
		/// weekday list is validated against.
		/// </summary>
		private bool DoesDateFulfillDateForWeek(DateTime date)
		{
			return _standingOrderCycleOptions.DaysOfWeek.Contains(date.DayOfWeek.ToIntWith1ForMondayTo7ForSunday());
		}

		private bool IsDateTheLastDayOfTheMonth(DateTime date)
		{
			return DateTime.DaysInMonth(date.Year, date.Month) == date.Day;
		}

		private bool IsDateTheSecondLastDayOfTheMonth(DateTime date)
		{
			return DateTime.DaysInMonth(date.Year, date.Month) - 1 == date.Day;
		}

		private bool IsDateTheThirdLastDayOfTheMonth(DateTime date)
		{
			return DateTime.DaysInMonth(date.Year, date.Month) - 2 == date.Day;
		}

		private bool DoesDaysOfMonthContainLastDay()
		{
			return _standingOrderCycleOptions.DaysOfMonth.Contains(LastDayOfMonthInt);
		}

		private bool DoesDaysOfMonthContainSecondLastDay()
		{
			return _standingOrderCycleOptions.DaysOfMonth.Contains(SecondLastDayOfMonthInt);
		}
		
		private bool DoesDaysOfMonthContainThirdLastDay()
		{
			return _standingOrderCycleOptions.DaysOfMonth.Contains(ThirdLastDayOfMonthInt);
		}

		/// <summary>
		/// Checks only the day list. IsValidLastExecutionCycle adds the cycle-length check. Any
		/// unit other than Week or Month yields false.
		/// </summary>
		private bool IsValidLastExecutionCycleEnd(StandingOrderTimeUnit timeUnit)
		{
			if (timeUnit == StandingOrderTimeUnit.Week)
			{
				return _standingOrderCycleOptions.DaysOfWeek != null && _standingOrderCycleOptions.DaysOfWeek.Count > 0;
			}

			if (timeUnit == StandingOrderTimeUnit.Month)
			{
				return _standingOrderCycleOptions.DaysOfMonth != null && _standingOrderCycleOptions.DaysOfMonth.Count > 0;
			}

			return false;
		}

		private bool IsValidLastExecutionCycle(StandingOrderTimeUnit timeUnit)
		{
			if (!IsValidLastExecutionCycleEnd(timeUnit))
			{
				return false;
			}

			if (timeUnit == StandingOrderTimeUnit.Week)
			{
				return _standingOrderCycleOptions.CycleLengthsForWeeks != null &&
				       _standingOrderCycleOptions.CycleLengthsForWeeks.Count > 0;
			}

			if (timeUnit == StandingOrderTimeUnit.Month)
			{
				return _standingOrderCycleOptions.CycleLengthsForMonths != null &&
				       _standingOrderCycleOptions.CycleLengthsForMonths.Count > 0;
			}

			return false;
		}

		/// <summary>
		/// Month-end codes take priority over the plain day number. Example: start 2023-04-29 with
		/// 98 configured gives 98, while start 2023-04-15 with 15 listed gives 15. -1 means the
		/// start day is not configured.
		/// </summary>
		private int DeterminePlusMonths(DateTime startDate)
		{
			if (IsDateTheLastDayOfTheMonth(startDate) && DoesDaysOfMonthContainLastDay())
			{
				return LastDayOfMonthInt;
			}

			if (IsDateTheSecondLastDayOfTheMonth(startDate) && DoesDaysOfMonthContainSecondLastDay())
			{
				return SecondLastDayOfMonthInt;
			}

			if (IsDateTheThirdLastDayOfTheMonth(startDate) && DoesDaysOfMonthContainThirdLastDay())
			{
				return ThirdLastDayOfMonthInt;
			}

			if (_standingOrderCycleOptions.DaysOfMonth.Contains(startDate.Day))
			{
				return startDate.Day;
			}

			return -1;
		}

		/// <summary>
		/// Any unit other than Week gets the monthly stepper. Callers have already rejected other
		/// units through IsValidLastExecutionCycle.
		/// </summary>
		private Func<DateTime, int, int, DateTime> DetermineAdvanceDatesFunction(StandingOrderTimeUnit timeUnit)
		{
			if (timeUnit == StandingOrderTimeUnit.Week)
			{
				return AdvanceDatesWeeks;
			}

			return AdvanceDatesMonths;
		}

		/// <summary>
		/// AddMonths clamps to the target month's length, so Jan 30 plus one month becomes Feb 28
		/// in 2023. AdvanceDates then re-anchors the day, which returns a day-30 anchor to Mar 30
		/// instead of letting it drift to the 28th.
		/// </summary>
		private DateTime AdvanceDatesMonths(DateTime date, int cycleLength, int plusMonths)
		{
			return AdvanceDates(date.AddMonths(cycleLength), plusMonths);
		}

		private DateTime AdvanceDatesWeeks(DateTime date, int cycleLength, int plusMonths)
		{
			// Steps exactly 7×cycleLength days and ignores the anchor day.
			return date.AddDays(7 * cycleLength);
		}

		/// <summary>
		/// Rebuilds the date with the same hour, minute, second and Kind, so milliseconds are
		/// dropped. Plain day anchors are capped at the month's length: anchor 31 in April gives
		/// the 30th.
		/// </summary>
		private DateTime AdvanceDates(DateTime date, int plusMonths)
		{
			if (plusMonths == LastDayOfMonthInt)
			{
				int lastDay = DateTime.DaysInMonth(date.Year, date.Month);
				return new DateTime(date.Year, date.Month, lastDay, date.Hour, date.Minute, date.Second, date.Kind);
			}

			if (plusMonths == SecondLastDayOfMonthInt)
			{
				int lastDay = DateTime.DaysInMonth(date.Year, date.Month) - 1;
				return new DateTime(date.Year, date.Month, lastDay, date.Hour, date.Minute, date.Second, date.Kind);
			}

			if (plusMonths == ThirdLastDayOfMonthInt)
			{
				int lastDay = DateTime.DaysInMonth(date.Year, date.Month) - 2;
				return new DateTime(date.Year, date.Month, lastDay, date.Hour, date.Minute, date.Second, date.Kind);
			}

			return new DateTime(date.Year, date.Month, Math.Min(plusMonths, DateTime.DaysInMonth(date.Year, date.Month)),
				date.Hour, date.Minute, date.Second, date.Kind);
		}
	}
}
