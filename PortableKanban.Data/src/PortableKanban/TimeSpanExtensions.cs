using System;

namespace PortableKanban
{
	/// <summary>
	/// Provides utility methods for TimeSpan objects
	/// </summary>
	public static class TimeSpanExtensions
	{
		/// <summary>
		/// Returns a String that represents the current TimeSpan object in the hh:mm (Hours, minutes) format
		/// preceded by a minus sign if it's negative (i.e. Negative Duration)
		/// Incompatible with the standard .NET Duration display format as it doesn't show days at all
		/// </summary>
		public static string HoursMinutes(this TimeSpan ts)
		{
			// Custom formats never print a sign, hence the explicit minus. hh is the hour
			// component only: 1 day 2 hours gives 02:00.
			return (ts < TimeSpan.Zero ? "-" : "") + ts.ToString(@"hh\:mm");
		}

		/// <summary>
		/// Returns a String that represents the current TimeSpan object in the d.hh:mm (Days, hours, minutes) format
		/// preceded by a minus sign if it's negative (i.e. Negative Duration).
		/// Day is not shown if it's equal to 0
		/// </summary>
		public static string DaysHoursMinutes(this TimeSpan ts)
		{
			// Days is negative for negative spans, hence != 0 rather than > 0.
			return (ts < TimeSpan.Zero ? "-" : "") + (ts.Days != 0 ? ts.ToString(@"d\.hh\:mm") : ts.ToString(@"hh\:mm"));
		}
	}
}
