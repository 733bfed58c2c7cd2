/*
 * Gives the SQLite platform and database path, and deletes the database file.
 */
using SQLite.Net.Interop;

namespace LordeTia
{
  public  interface IDatabaseHelper
    {
        ISQLitePlatform SqlitePlatform { get; }
        string DatabasePath { get; }
        void DeleteDatabaseFile();

    }
}
