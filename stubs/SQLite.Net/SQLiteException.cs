// Stands in for SQLite.Net-PCL's SQLiteException: its Message is SQLite's own error text,
// e.g. "no such table: Asset".
using System;

namespace SQLite.Net
{
    public class SQLiteException : Exception
    {
        public SQLiteException(string message) : base(message)
        {
        }
    }
}
