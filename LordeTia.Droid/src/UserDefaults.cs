using Android.App;
using Android.Content;
using Android.Preferences;
[assembly: Xamarin.Forms.Dependency(typeof(LordeTia.Droid.UserDefaults))]
namespace LordeTia.Droid
{
    public class UserDefaults : IUserDefaults
    {
        ISharedPreferences prefs;
        ISharedPreferencesEditor editor;
        Context mContext;

        /// <summary>
        /// One editor serves the whole instance, and every setter applies it at once, so each write
        /// is saved asynchronously by itself.
        /// </summary>
        public UserDefaults()
        {
            mContext = Application.Context;
            prefs = PreferenceManager.GetDefaultSharedPreferences(mContext);
            editor = prefs.Edit();
        }

        /// set string preference using key and value
        public void setStringPrefrence(string key, string value)
        {
            editor.PutString(key, value);
            editor.Apply();
        }

        /// get string preference  using key
        public string getStringPreference(string key)
        {
            // Returns null when the key is absent.
            return prefs.GetString(key, null);
        }

        /// set boolen preference  using key and value
        public void setBoolPreference(string key, bool value)
        {
            editor.PutBoolean(key, value);
            editor.Apply();
        }

        /// get boolen preference using key
        public bool getBoolPreference(string key)
        {
            ISharedPreferences _prefs = PreferenceManager.GetDefaultSharedPreferences(mContext);
            // An absent key reads as false.
            return _prefs.GetBoolean(key, false);
        }

        /// clear default key from preference using key
        public void clearDefaults(string key)
        {
            editor.Remove(key);
            editor.Apply();
        }
        /// set int preference  using key and value
        public void setIntPrefrence(string key, int value)
        {
            editor.PutInt(key, value);
            editor.Apply();
        }
        /// Get int preference using key
        public int getIntPreference(string key)
        {
            ISharedPreferences _prefs = PreferenceManager.GetDefaultSharedPreferences(mContext);
            // An absent key reads as -1, the same as a stored -1.
            return _prefs.GetInt(key, -1);
        }
    }
}
