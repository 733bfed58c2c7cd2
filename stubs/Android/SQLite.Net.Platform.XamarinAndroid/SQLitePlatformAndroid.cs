// Stands in for SQLite.Net.Platform.XamarinAndroid's SQLitePlatformAndroid: the Android handle
// that the head gives the SQLite.Net connection. The SQLite.Net stand-in stores through
// Microsoft.Data.Sqlite and needs nothing from it.
using SQLite.Net.Interop;

namespace SQLite.Net.Platform.XamarinAndroid
{
	public class SQLitePlatformAndroid : ISQLitePlatform
	{
	}
}
