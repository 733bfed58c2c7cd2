// Stands in for Java.Util.TimeZone: only the device's default zone, which is the machine's local one.
using System;

namespace Java.Util
{
	public class TimeZone : Java.Lang.Object
	{
		internal readonly TimeZoneInfo Info;

		TimeZone(TimeZoneInfo info)
		{
			Info = info;
		}

		public static TimeZone Default
		{
			get { return new TimeZone(TimeZoneInfo.Local); }
		}
	}
}
