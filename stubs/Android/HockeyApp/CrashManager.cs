// Stands in for HockeySDK.Xamarin's HockeyApp.Android.CrashManager: registering turns on crash
// reporting for the app id; the stand-in says so in one line, as the phone's log would.
using Android.Content;
using Android.StandIn;

namespace HockeyApp.Android
{
	public static class CrashManager
	{
		public static void Register(Context context, string appIdentifier)
		{
			Screen.Print(">> HockeyApp crash reporting on for app " + appIdentifier);
		}
	}
}
