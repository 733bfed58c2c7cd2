/*
 * Returns the telephony device identifier to shared code through DependencyService. It reads the
 * identifier from the TelephonyManager of the current Xamarin.Forms context on every call.
 */
using Android.Telephony;
using Xamarin.Forms;
[assembly: Dependency(typeof(LordeTia.Droid.DeviceDetails))]
namespace LordeTia.Droid
{
    public class DeviceDetails : IDeviceDetails
    {
        #region IDeviceDetails implementation
        public string GetDeviceID()
        {
            TelephonyManager telephonyManager = (TelephonyManager)Xamarin.Forms.Forms.Context.GetSystemService(Android.App.Activity.TelephonyService);
            return telephonyManager.DeviceId;
        }
        #endregion
    }

}
