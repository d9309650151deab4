/*
 * Supplies the current UTC time from the system clock through ITimeService.
 */
namespace NormeTo.Core
{
	using System;

	public class TimeService : ITimeService
	{
		#region ITimeService

		public DateTime UtcNow
		{
			get
			{
				return DateTime.UtcNow;
			}
		}

		#endregion ITimeService
	}
}
