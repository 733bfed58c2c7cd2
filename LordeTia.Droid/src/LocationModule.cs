/*
 * Gives shared code the device's last known latitude and longitude as invariant-culture strings,
 * or null when no fix is known. LocationModule asks the singleton LocationHandler, which is
 * created on first use and queries the system LocationManager for the last GPS fix, then the
 * network fix. Nothing here requests updates, and the listener callbacks are empty. Each getter
 * reads the location separately, so latitude and longitude can come from different fixes.
 */
using System;
using System.Globalization;
using Android.Locations;
using Android.Runtime;
using Android.Content;
using LordeTia.Droid;
using Android.OS;
[assembly: Xamarin.Forms.Dependency(typeof(LocationModule))]

namespace LordeTia.Droid
{
	public class LocationModule: ILocationModule
	{
		public LocationModule()
		{
		}

		public string GetLatitude ()
		{
		    Location loc =  LocationHandler.getInstance().GetCurrentLocation();
		    if(loc == null) return null;
		    // Invariant culture keeps a dot as the decimal separator, for example 60.17 and not
		    // 60,17 under a Finnish culture.
		    return loc.Latitude.ToString(CultureInfo.InvariantCulture);
		
		}

		public string GetLongitude ()
		{
			Location loc =  LocationHandler.getInstance().GetCurrentLocation();
			if(loc == null)	return null;
			return loc.Longitude.ToString(CultureInfo.InvariantCulture);
		}
	}

    public class LocationHandler : Java.Lang.Object, ILocationListener
    {
        static LocationHandler _locationHandler;
        Location _currentLocation;
        LocationManager _locationManager;
        private LocationHandler()
        {
            Context context = Xamarin.Forms.Forms.Context;

            // The "as" cast yields null if the service is not a LocationManager;
            // PauseLocationUpdates and CheckIfProviderIsAvailable test for that.
            _locationManager = context.GetSystemService(Context.LocationService) as LocationManager;
        }

        private void CheckBestProviders()
        {
           _currentLocation = _locationManager.GetLastKnownLocation(LocationManager.GpsProvider);
           // The GPS fix is preferred. The network fix is used only when GPS has none, and if both
           // are missing _currentLocation stays null.
           _currentLocation = _currentLocation ?? _locationManager.GetLastKnownLocation(LocationManager.NetworkProvider);
        }


        public static LocationHandler getInstance()
        {
            if (_locationHandler == null)
            {
                _locationHandler = new LocationHandler();
            }

            return _locationHandler;
        }

        /// <summary>
        /// Each call queries the providers again and overwrites the cached _currentLocation.
        /// </summary>
        public Location GetCurrentLocation()
        {
         
            CheckBestProviders();
            return _currentLocation;
        }

        public void PauseLocationUpdates()
        {
            if (_locationManager != null)
            {
                _locationManager.RemoveUpdates(this);
            }
        }

        public bool CheckIfProviderIsAvailable()
        {
            // True when either provider is enabled. It is false when both are disabled or when no
            // LocationManager was obtained.
            return (_locationManager != null && (_locationManager.IsProviderEnabled(LocationManager.NetworkProvider)
                                                || _locationManager.IsProviderEnabled(LocationManager.GpsProvider)));
        }

        #region ILocationListener implementation
        public void OnLocationChanged(Location location)
        {
            
        }

        public void OnProviderDisabled(string provider)
        {
            
        }

        public void OnProviderEnabled(string provider)
        {
           
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
          
        }
        #endregion
    }
}
