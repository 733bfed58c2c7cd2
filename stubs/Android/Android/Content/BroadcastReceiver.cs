// Stands in for Android.Content.BroadcastReceiver and its [BroadcastReceiver] attribute: the
// receiver gets the intents sent to it through Device.Broadcast and Device.FireAlarm.
using System;

namespace Android.Content
{
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
	}
}
