// Stands in for Java.Util.Calendar (a Gregorian calendar): the current time in a zone, moved field by
// field, read back as milliseconds since the epoch. Fields keep what they are not told to change
// (the milliseconds too), as Java's do.
using System;

namespace Java.Util
{
	public enum CalendarField
	{
		Date = 5,
		HourOfDay = 11,
		Minute = 12,
		Second = 13
	}

	public class Calendar : Java.Lang.Object
	{
		readonly TimeZoneInfo zone;
		DateTime wallTime;

		Calendar(TimeZoneInfo zone)
		{
			this.zone = zone;
			wallTime = DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, zone), DateTimeKind.Unspecified);
		}

		public static Calendar GetInstance(TimeZone zone)
		{
			return new Calendar(zone.Info);
		}

		public void Add(CalendarField field, int amount)
		{
			switch (field)
			{
				case CalendarField.Date:
					wallTime = wallTime.AddDays(amount);
					break;
				case CalendarField.HourOfDay:
					wallTime = wallTime.AddHours(amount);
					break;
				case CalendarField.Minute:
					wallTime = wallTime.AddMinutes(amount);
					break;
				case CalendarField.Second:
					wallTime = wallTime.AddSeconds(amount);
					break;
			}
		}

		// Lenient like Java's: a value past the field's range carries into the larger fields.
		public void Set(CalendarField field, int value)
		{
			switch (field)
			{
				case CalendarField.Date:
					wallTime = wallTime.AddDays(value - wallTime.Day);
					break;
				case CalendarField.HourOfDay:
					wallTime = wallTime.AddHours(value - wallTime.Hour);
					break;
				case CalendarField.Minute:
					wallTime = wallTime.AddMinutes(value - wallTime.Minute);
					break;
				case CalendarField.Second:
					wallTime = wallTime.AddSeconds(value - wallTime.Second);
					break;
			}
		}

		public long TimeInMillis
		{
			get
			{
				var local = wallTime;
				// A wall time skipped by a daylight-saving change counts as the hour after, as Java's
				// lenient calendar does.
				if (zone.IsInvalidTime(local))
					local = local.AddHours(1);
				return new DateTimeOffset(TimeZoneInfo.ConvertTimeToUtc(local, zone)).ToUnixTimeMilliseconds();
			}
		}
	}
}
