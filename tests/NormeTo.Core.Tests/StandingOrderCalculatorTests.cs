/*
 * Checks how standing order dates are picked from the allowed weekdays or days of the month,
 * within a minimum and maximum lead time from today. It covers moving a wished date onto an
 * allowed day, month ends of different lengths, the last execution date of a cycle, and the
 * rejection of out-of-range options.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class StandingOrderCalculatorTests
    {
        /// <summary>
        /// Builds options from the allowed weekdays, the allowed days of the month and the two lead
        /// times. The two lists in the middle are the same in every test.
        /// </summary>
        static StandingOrderCalculator Calculator(int[] daysOfWeek, int[] daysOfMonth, int minLeadTime, int maxLeadTime) =>
            new StandingOrderCalculator(new StandingOrderOptions(new List<int>(daysOfWeek), new List<int>(daysOfMonth),
                new List<int> { 1, 2 }, new List<int> { 1 }, minLeadTime, maxLeadTime));

        /// <summary>
        /// Weekdays are numbered 1 (Monday) to 5 (Friday).
        /// </summary>
        static readonly int[] Workdays = { 5, 4, 3, 2, 1 };
        static readonly DateTime Thursday = new DateTime(2026, 12, 10);

        [Fact]
        public void WeekendsMoveToTheNearestAllowedWorkdayWithinTheLeadTimes()
        {
            // The lead time runs from 1 to 30 days, and only weekdays are allowed.
            var calculator = Calculator(Workdays, new int[0], 1, 30);

            // Saturday 12 December moves forward to Monday 14 December, which is 4 days after
            // Thursday and so inside the 1 to 30 day lead time.
            Assert.Equal(new DateTime(2026, 12, 14), calculator.GetNextValidDateForDate(new DateTime(2026, 12, 12), Thursday, StandingOrderTimeUnit.Week));
            // A wish for today is below the 1-day minimum lead time, so the next workday, Friday
            // 11 December, is chosen.
            Assert.Equal(new DateTime(2026, 12, 11), calculator.GetNextValidDateForDate(Thursday, Thursday, StandingOrderTimeUnit.Week));
            // beyond the maximum lead time the search goes back
            Assert.Equal(new DateTime(2026, 12, 11),
                Calculator(Workdays, new int[0], 0, 2).GetNextValidDateForDate(new DateTime(2026, 12, 13), Thursday, StandingOrderTimeUnit.Week));
            // no days of month allowed: no monthly date
            Assert.Equal(DateTime.MinValue, calculator.GetNextValidDateForDate(Thursday, Thursday, StandingOrderTimeUnit.Month));
        }

        [Fact]
        public void MonthEndsFollowTheLengthOfEachMonth()
        {
            // 2027 is not a leap year, so the last day of February, the 28th, is the first allowed
            // day on or after the wished 20 February. The 15th has already passed.
            var lastDay = Calculator(new int[0], new[] { StandingOrderCalculator.LastDayOfMonthInt, 15 }, 0, 90);
            Assert.Equal(new DateTime(2027, 2, 28), lastDay.GetNextValidDateForDate(new DateTime(2027, 2, 20), new DateTime(2027, 2, 16), StandingOrderTimeUnit.Month));

            var secondLast = Calculator(new int[0], new[] { StandingOrderCalculator.SecondLastDayOfMonthInt }, 0, 90);
            // February 2028 has 29 days, so its second-last day is the 28th.
            Assert.Equal(new DateTime(2028, 2, 28), secondLast.GetNextValidDateForDate(new DateTime(2028, 2, 1), new DateTime(2028, 2, 1), StandingOrderTimeUnit.Month));

            var thirdLast = Calculator(new int[0], new[] { StandingOrderCalculator.ThirdLastDayOfMonthInt }, 0, 90);
            // April has 30 days, so its third-last day is the 28th.
            Assert.Equal(new DateTime(2027, 4, 28), thirdLast.GetNextValidDateForDate(new DateTime(2027, 4, 1), new DateTime(2027, 4, 1), StandingOrderTimeUnit.Month));
        }

        [Fact]
        public void LastExecutionDateIsTheLastCycleDateNotAfterTheWishedDate()
        {
            // The first execution is on 31 January, and every last-of-month date after it is a
            // cycle date: 28 Feb, 31 Mar, 30 Apr.
            var monthly = Calculator(new int[0], new[] { StandingOrderCalculator.LastDayOfMonthInt }, 0, 90);
            var cycle = new StandingOrderCycle(StandingOrderTimeUnit.Month, 1);
            var january31 = new DateTime(2027, 1, 31);

            // The latest cycle date not after 15 April is 31 March. A wish for 30 April hits a
            // cycle date exactly and keeps it.
            Assert.Equal(new DateTime(2027, 3, 31), monthly.GetNextValidLastExecutionDateForDate(new DateTime(2027, 4, 15), january31, cycle));
            Assert.Equal(new DateTime(2027, 4, 30), monthly.GetNextValidLastExecutionDateForDate(new DateTime(2027, 4, 30), january31, cycle));
            // a first execution that is no allowed day has no last execution
            Assert.Equal(DateTime.MinValue, monthly.GetNextValidLastExecutionDateForDate(new DateTime(2027, 4, 30), new DateTime(2027, 1, 20), cycle));

            // With Mondays every 2 weeks from 14 December 2026, the cycle dates are 14 Dec, 28 Dec
            // and 11 Jan, and the last one not after 5 January is 28 December.
            var mondays = Calculator(new[] { 1 }, new int[0], 0, 90);
            Assert.Equal(new DateTime(2026, 12, 28), mondays.GetNextValidLastExecutionDateForDate(
                new DateTime(2027, 1, 5), new DateTime(2026, 12, 14), new StandingOrderCycle(StandingOrderTimeUnit.Week, 2)));
        }

        [Fact]
        public void OptionsOutsideTheirRangesAreRejected()
        {
            // These are rejected in turn: weekday 8, day of month 32, and a minimum lead time of 2
            // that is above the maximum of 1.
            Assert.Throws<ArgumentException>(() => Calculator(new[] { 8 }, new int[0], 0, 1));
            Assert.Throws<ArgumentException>(() => Calculator(new int[0], new[] { 32 }, 0, 1));
            Assert.Throws<ArgumentException>(() => Calculator(new int[0], new int[0], 2, 1));
        }
    }
}
