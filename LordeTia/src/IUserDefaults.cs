/*
 * Key-value preference store with string, int and bool setters and getters; clearDefaults takes a
 * single key.
 */
namespace LordeTia
{
    public interface IUserDefaults
    {
        void setStringPrefrence(string key, string value);
        string getStringPreference(string key);

        void setIntPrefrence(string key, int value);
        int getIntPreference(string key);

        void setBoolPreference(string key, bool value);
        bool getBoolPreference(string key);

        void clearDefaults(string key);
    }
}
