// Stands in for Android.Locations: the stand-in device's location providers (gps and network, on
// or off together) and its last fix, Location, ILocationListener and Availability.
using Android.OS;
using Android.Runtime;
using Android.StandIn;

namespace Android.Locations
{
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		internal LocationManager()
		{
		}

		// null when the provider is off or has no fix, as on Android
		public Location GetLastKnownLocation(string provider)
		{
			double[] fix = Device.LastFix;
			return fix != null ? new Location(fix[0], fix[1]) : null;
		}

		public bool IsProviderEnabled(string provider)
		{
			return Device.LocationOn;
		}

		// Nothing asks the stand-in for updates, so no listener is ever registered to remove.
		public void RemoveUpdates(ILocationListener listener)
		{
		}
	}

	public class Location : Java.Lang.Object
	{
		readonly double latitude;
		readonly double longitude;

		internal Location(double latitude, double longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public double Latitude
		{
			get { return latitude; }
		}

		public double Longitude
		{
			get { return longitude; }
		}
	}

	public interface ILocationListener
	{
		void OnLocationChanged(Location location);
		void OnProviderDisabled(string provider);
		void OnProviderEnabled(string provider);
		void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
	}

	// The stand-in never reports a provider's status, so no value is named.
	public enum Availability
	{
	}
}
