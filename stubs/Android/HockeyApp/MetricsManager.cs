// Stands in for HockeySDK.Xamarin's HockeyApp.Android.Metrics.MetricsManager: registering turns on
// user and session metrics for the app id; the stand-in says so in one line.
using Android.App;
using Android.StandIn;

namespace HockeyApp.Android.Metrics
{
	public static class MetricsManager
	{
		public static void Register(Application application, string appIdentifier)
		{
			Screen.Print(">> HockeyApp metrics on for app " + appIdentifier);
		}
	}
}
