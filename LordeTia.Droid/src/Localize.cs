/*
 * Stores a chosen culture and applies it as the current thread's formatting and UI culture, so
 * only that thread changes. GetCurrentCultureInfo returns the stored culture, or a new one from
 * StringConstants.DefaultLangCode when SetLocale has not been called.
 */
using Java.Util;
using Xamarin.Forms;
using System.Globalization;
using System.Threading;
using LordeTia;
using LordeTia.Droid;
[assembly: Dependency(typeof(Localize))]
namespace LordeTia.Droid
{
    public class Localize : ILocalize
    {
        CultureInfo currentCultureInfo;


        public void SetLocale(CultureInfo _cultureInfo)
        {
            currentCultureInfo = _cultureInfo;
            Thread.CurrentThread.CurrentCulture = _cultureInfo;
            Thread.CurrentThread.CurrentUICulture = _cultureInfo;
        }


        public CultureInfo GetCurrentCultureInfo()
        {
            return currentCultureInfo != null ? currentCultureInfo : new CultureInfo(StringConstants.DefaultLangCode);
        }
    }
}
