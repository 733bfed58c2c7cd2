// Stands in for Android.Preferences.PreferenceManager: the app's default shared preferences, kept
// in <device folder>/shared_prefs/default_preferences.xml.
using System.IO;
using Android.Content;
using Android.StandIn;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context)
		{
			return SharedPreferences.Open(Path.Combine(Device.Folder, "shared_prefs", "default_preferences.xml"));
		}
	}
}
