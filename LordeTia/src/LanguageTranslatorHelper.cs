/*
 * Looks up localized strings by key, either in the current UI culture or in the fixed default
 * language.
 */
using System.Globalization;
using LordeTia.Language;

namespace LordeTia
{
    public class LanguageTranslatorHelper
    {
        public static string GetTranslatedStringForCurrentLocale(string key)
        {
            return AppLanguageResources.ResourceManager.GetString(key);
        }

        public static string GetStringInDefaultLanguage(string key)
        {
            // Passing the culture explicitly makes the lookup ignore the device locale.
            return AppLanguageResources
                .ResourceManager.GetString(key, new CultureInfo(StringConstants.DefaultLangCode));
        }
    }
}
