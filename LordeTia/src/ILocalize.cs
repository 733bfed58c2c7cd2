/*
 * Sets and reads the CultureInfo used for localization.
 */
using System.Globalization;

namespace LordeTia
{
    public interface ILocalize
    {
        void SetLocale(CultureInfo _cultureInfo);
        CultureInfo GetCurrentCultureInfo();
    }
}
