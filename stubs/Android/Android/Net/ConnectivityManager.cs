// Stands in for Android.Net.ConnectivityManager and NetworkInfo: the stand-in device's network,
// which the launcher turns on or off.
using Android.StandIn;

namespace Android.Net
{
	public class ConnectivityManager : Java.Lang.Object
	{
		internal ConnectivityManager()
		{
		}

		// null while the device has no network
		public NetworkInfo ActiveNetworkInfo
		{
			get { return Device.NetworkOn ? new NetworkInfo() : null; }
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo()
		{
		}

		// An active network here is a connected one.
		public bool IsConnected
		{
			get { return true; }
		}
	}
}
