// Stands in for Android.Telephony.TelephonyManager: the stand-in device's id, made once and kept.
using Android.StandIn;

namespace Android.Telephony
{
	public class TelephonyManager : Java.Lang.Object
	{
		internal TelephonyManager()
		{
		}

		public string DeviceId
		{
			get { return Device.DeviceId; }
		}
	}
}
