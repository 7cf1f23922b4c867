using System;

namespace PortableKanban
{
	/// <summary>
	/// Provides utility methods for DateTime objects
	/// </summary>
	public static class DateTimeExtensions
	{
		/// <summary>
		/// Removes time of day from the specified object
		/// </summary>
		public static DateTime RoundDays(this DateTime dt)
		{
			// Ticks is never negative, so the remainder is never negative either and the result is
			// never later than dt: this truncates rather than rounds. Passing dt.Kind keeps Utc or
			// Local; the ticks-only constructor would give Unspecified.
			return new DateTime(dt.Ticks - (dt.Ticks % TimeSpan.TicksPerDay), dt.Kind);
		}

		/// <summary>
		/// Removes minutes, seconds and milliseconds from the specified object
		/// </summary>
		public static DateTime RoundHours(this DateTime dt)
		{
			// Example: 10:47:30 becomes 10:00:00.
			return new DateTime(dt.Ticks - (dt.Ticks % TimeSpan.TicksPerHour), dt.Kind);
		}

		/// <summary>
		/// Removes seconds and milliseconds from the specified object
		/// </summary>
		public static DateTime RoundMinutes(this DateTime dt)
		{
			return new DateTime(dt.Ticks - (dt.Ticks % TimeSpan.TicksPerMinute), dt.Kind);
		}

		/// <summary>
		/// Removes milliseconds from the specified object
		/// </summary>
		public static DateTime RoundSeconds(this DateTime dt)
		{
			return new DateTime(dt.Ticks - (dt.Ticks % TimeSpan.TicksPerSecond), dt.Kind);
		}

		/// <summary>
		/// Removes fraction of milliseconds from the specified object
		/// </summary>
		public static DateTime RoundMilliseconds(this DateTime dt)
		{
			return new DateTime(dt.Ticks - (dt.Ticks % TimeSpan.TicksPerMillisecond), dt.Kind);
		}
	}
}
