/*
 * Keeps a repeating alarm set for each midnight that wakes DateTimeChangeReceiver. Each broadcast
 * re-arms the alarm, and when the date counts as changed it stores today's date and calls the
 * shared App through its OnResuming callback. AlarmModule.SetAlarm cancels any alarm made with the
 * same intent and request code before setting the new one.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidApp = Android.App.Application;
using Java.Util;
namespace LordeTia.Droid
{
    [BroadcastReceiver]
    public class DateTimeChangeReceiver: BroadcastReceiver
    {
        public DateTimeChangeReceiver()
        {
            
        }
        public override void OnReceive(Context context, Intent intent)
        {
            // The alarm's explicit intent carries no action, so it skips the block below and keeps
            // this true. An alarm firing therefore always refreshes whenever a callback is
            // registered.
            bool isDateMismatch = true;
            if (intent.Action != null)
            {
                AlarmModule.SetAlarm();
                // Only TIME_SET asks DateUtility whether the date differs. Any other non-null
                // action only re-arms the alarm and skips the refresh.
                if (intent.Action.Equals("android.intent.action.TIME_SET"))
                    isDateMismatch = DateUtility.IsDateMismatch();
                else
                    isDateMismatch = false;
            }

            if (App.OnResuming != null && isDateMismatch)
            {
                DateUtility.SetCurrentDate(System.DateTime.Today.Date);
                App.OnResuming(this, true);
            }
        }

    }

    public static class AlarmModule{
        public static void SetAlarm()
        {
            Context context = Xamarin.Forms.Forms.Context;
            Intent intent = new Intent(context, typeof(DateTimeChangeReceiver));

            // The same request code and intent are used to build the PendingIntent that Cancel
            // matches, so a new call replaces the earlier alarm.
            PendingIntent pIntent = PendingIntent.GetBroadcast(context, 396, intent, 0);
            AlarmManager alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(pIntent);

            Calendar calendar = Calendar.GetInstance(Java.Util.TimeZone.Default);
            // Example: at 15:30 on the 4th this gives 00:00:00 on the 5th in the default time
            // zone; milliseconds are left unchanged.
            calendar.Add(CalendarField.Date, 1);
            calendar.Set(CalendarField.HourOfDay, 0);
            calendar.Set(CalendarField.Minute, 0);
            calendar.Set(CalendarField.Second, 0);
            alarmManager.SetRepeating(AlarmType.Rtc, calendar.TimeInMillis, AlarmManager.IntervalDay, pIntent);
         
           
        }
    }
}
