// Stands in for SQLite.Net-PCL's SQLiteOpenFlags (the values are SQLite's own open flags).
using System;

namespace SQLite.Net
{
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadWrite = 0x2,
        Create = 0x4,
        FullMutex = 0x10000
    }
}
