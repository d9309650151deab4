/*
 * Carries a minimum and maximum order lead time in days, both zero unless given, and stores the
 * values exactly as set.
 */
namespace NormeTo.Core
{
	public class DateOrderOptions
	{
		int _minLeadTime, _maxLeadTime;

		public DateOrderOptions()
		{
			MinLeadTimeInDays = 0;
			MaxLeadTimeInDays = 0;
		}

		/// <summary>
		/// Neither this constructor nor the setters check that the minimum stays at or below the
		/// maximum.
		/// </summary>
		public DateOrderOptions(int minLeadTime, int maxLeadTime) : this()
		{
			MinLeadTimeInDays = minLeadTime;
			MaxLeadTimeInDays = maxLeadTime;
		}

		public int MinLeadTimeInDays
		{
			get { return _minLeadTime; }
			set { _minLeadTime = value; }
		}

		public int MaxLeadTimeInDays
		{
			get { return _maxLeadTime; }
			set { _maxLeadTime = value; }
		}
	}
}
