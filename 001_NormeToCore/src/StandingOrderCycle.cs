/*
 * Represents a recurrence as a time unit plus a length, and compares instances by value. The two
 * validating constructors reject a length of zero or less, and the string constructor maps "M" to
 * Month and "W" to Week. The parameterless constructor and the property setters skip these checks.
 */
using System;

namespace NormeTo.Core
{
	public class StandingOrderCycle : IEquatable<StandingOrderCycle>, IEquatable<object>
	{
		StandingOrderTimeUnit _timeUnit;
		int _cycleLength;

		public StandingOrderCycle() { }

		public StandingOrderCycle(StandingOrderTimeUnit timeUnit, int cycleLength)
		{
			TimeUnit = timeUnit;

			if (cycleLength > 0)
				CycleLength = cycleLength;
			else
				throw new ArgumentException("cycleLength must be greater than 0");
		}

		/// <summary>
		/// The match is exact and case-sensitive, so "m", "w" or null throws ArgumentException.
		/// </summary>
		public StandingOrderCycle(string ddbacTimeUnitString, int ddbacPeriodLength)
		{
			if (ddbacTimeUnitString != null && ddbacTimeUnitString.Equals("M"))
				TimeUnit = StandingOrderTimeUnit.Month;
			else if (ddbacTimeUnitString != null && ddbacTimeUnitString.Equals("W"))
				TimeUnit = StandingOrderTimeUnit.Week;
			else
				throw new ArgumentException("ddbacTimeUnitString must either be 'M' or 'W'");

			if (ddbacPeriodLength > 0)
				CycleLength = ddbacPeriodLength;
			else
				throw new ArgumentException("ddbacPeriodLength must be greater than 0");
		}

		public StandingOrderTimeUnit TimeUnit
		{
			get { return _timeUnit; }
			set { _timeUnit = value; }
		}

		public int CycleLength
		{
			get { return _cycleLength; }
			set { _cycleLength = value; }
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as StandingOrderCycle);
		}

		public bool Equals(StandingOrderCycle other)
		{
			if (other == null)
				return false;

			if (TimeUnit != other.TimeUnit)
				return false;

			return CycleLength == other.CycleLength;
		}

		/// <summary>
		/// Hashes the unit name joined to the length, so Week and 2 give "Week2". Cycles that are
		/// Equal therefore always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return String.Format("{0}{1}", TimeUnit, CycleLength).GetHashCode();
		}
	}
}
