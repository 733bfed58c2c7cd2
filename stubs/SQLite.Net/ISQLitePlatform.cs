// Stands in for SQLite.Net-PCL's ISQLitePlatform: the platform handle a device passes to the
// connection. Storage goes through Microsoft.Data.Sqlite, so the handle carries nothing.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}
