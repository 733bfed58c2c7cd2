/*
 * Gives shared code, through the Xamarin.Forms DependencyService, the Android SQLite platform and
 * the path of the database file. The path is built and its folder created on the first read of
 * DatabasePath, then cached in DBpath. DeleteDatabaseFile reads that property, so it also creates
 * the folder if no earlier call did.
 */
using System;
using System.IO;
using LordeTia.Droid;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;
[assembly: Xamarin.Forms.Dependency(typeof(DatabaseHelper))]

namespace LordeTia.Droid
{
    public class DatabaseHelper : IDatabaseHelper
    {
        private string DBpath;

        public DatabaseHelper()
        {
        }

        public string DatabasePath
        {
            get
            {
                if (String.IsNullOrEmpty(DBpath))
                {
                    createDirectory();

                }
                return DBpath;
            }
        }

        public ISQLitePlatform SqlitePlatform
        {
            get { 
                // A new platform object is returned on every read; nothing is cached here.
                return new SQLitePlatformAndroid();
            }
        }

        private void createDirectory()
        {
            String folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string dataLoc = Path.Combine(folder, "com.brimeto.FENNODEX");
            // CreateDirectory does nothing when the folder already exists, so running this more
            // than once does not fail.
            Directory.CreateDirectory(dataLoc);
            DBpath = Path.Combine(dataLoc, "LordeTia.db");
        }

        public void DeleteDatabaseFile()
        {
            var dbFile = DatabasePath;
            if (File.Exists(dbFile))
            {
                File.Delete(dbFile);
            }
        }
    }
}
