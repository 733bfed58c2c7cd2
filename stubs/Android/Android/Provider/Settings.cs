// Stands in for Android.Provider.Settings: the intent action that opens the location settings.
namespace Android.Provider
{
	public sealed class Settings : Java.Lang.Object
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
	}
}
