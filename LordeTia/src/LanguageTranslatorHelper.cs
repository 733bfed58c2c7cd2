using System.Globalization;
using LordeTia.Language;

namespace LordeTia
{
    public class LanguageTranslatorHelper
    {
        public static string GetTranslatedStringForCurrentLocale(string key)
        {
            // Looks up the string for the current UI culture.
            var translation = AppLanguageResources.ResourceManager.GetString(key);
            return translation;
        }

        public static string GetStringInDefaultLanguage(string key)
        {
            // Uses the fixed default culture whatever the device locale is.
            var translation = AppLanguageResources
                .ResourceManager.GetString(key, new CultureInfo(StringConstants.DefaultLangCode));
            return translation;
        }
    }
}
