// Stands in for Android.Content.Context: the system services of the stand-in device, receiver
// registration and starting activities. Activity and Application derive from it.
using System;
using Android.App;
using Android.Locations;
using Android.Net;
using Android.StandIn;
using Android.Telephony;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string AlarmService = "alarm";
		public const string ConnectivityService = "connectivity";
		public const string LocationService = "location";
		public const string TelephonyService = "phone";

		// null for a service the stand-in device does not have
		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case AlarmService:
					return new AlarmManager();
				case ConnectivityService:
					return new ConnectivityManager();
				case LocationService:
					return new LocationManager();
				case TelephonyService:
					return new TelephonyManager();
			}
			return null;
		}

		// Returns the sticky intent that matches; the stand-in has no sticky broadcasts.
		public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			Device.Register(this, receiver, filter);
			return null;
		}

		public void UnregisterReceiver(BroadcastReceiver receiver)
		{
			Device.Unregister(this, receiver);
		}

		// An action names a system screen (e.g. the location settings): the person sees it open.
		public void StartActivity(Intent intent)
		{
			Screen.Print(">> start " + intent.Action);
		}

		public void StartActivity(Type type)
		{
			Activities.Start(type);
		}
	}
}
