/*
 * Provides analytics identifiers and an app version string to shared code through
 * DependencyService. Each method returns a constant literal.
 */
using Java.Util;
using Xamarin.Forms;
[assembly: Dependency(typeof(LordeTia.Droid.GAService))]
namespace LordeTia.Droid
{
    public class GAService : IGAService
    {
        #region IGAService implementation
        public string GetAppID()
        {
            return "YOUR_FIREBASE_APP_ID";
        }

        public string GetAppVersion()
        {
            return "1.0";
        }

        public string GetTrackingID()
        {
            return "YOUR_GA_TRACKING_ID";
        }
        #endregion
    }
}
