// Stands in for Android.App.AlarmManager and PendingIntent: a repeating alarm is kept in the
// stand-in device (it outlives a run); the launcher's "alarm" command fires it (Device.FireAlarm).
using System;
using Android.Content;
using Android.StandIn;

namespace Android.App
{
	public enum AlarmType
	{
		Rtc = 1
	}

	// The head passes no flags (0).
	[Flags]
	public enum PendingIntentFlags
	{
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		internal readonly int RequestCode;
		internal readonly Intent Intent;

		PendingIntent(int requestCode, Intent intent)
		{
			RequestCode = requestCode;
			Intent = intent;
		}

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(requestCode, intent);
		}
	}

	public class AlarmManager : Java.Lang.Object
	{
		public const long IntervalDay = 86400000L;

		internal AlarmManager()
		{
		}

		public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
		{
			var alarm = Describe(operation);
			alarm.Type = type.ToString();
			alarm.TriggerAtMillis = triggerAtMillis;
			alarm.IntervalMillis = intervalMillis;
			Device.SetAlarm(alarm);
		}

		// Removes any alarm whose PendingIntent matches (same request code, action and class).
		public void Cancel(PendingIntent operation)
		{
			Device.CancelAlarm(Describe(operation));
		}

		static Device.Alarm Describe(PendingIntent operation)
		{
			Type component = operation.Intent.Component;
			return new Device.Alarm
			{
				RequestCode = operation.RequestCode,
				Action = operation.Intent.Action,
				Receiver = component != null ? component.FullName + ", " + component.Assembly.GetName().Name : null
			};
		}
	}
}
