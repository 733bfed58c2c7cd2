/*
 * Launcher activity that shows the splash theme in portrait, then after its first resume starts
 * MainActivity and finishes itself. NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
namespace LordeTia.Droid
{
    [Activity(Label = "@string/app_name", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/MyTheme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SpashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
