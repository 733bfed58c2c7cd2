/*
 * Wraps one SQLite connection in a process-wide DBHandler singleton. The file is opened and the
 * schema created lazily on the first GetDatabase call. DBTansactionHandler routes every read and
 * write through DBHandler.getInstance().GetDatabase(). Read failures become DatabaseException or
 * null results, and callers rely on these. The table helpers do nothing until a connection exists.
 */
using SQLite.Net;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;
using System;
using System.Linq;
using Xamarin.Forms;
using System.Collections.Generic;

namespace LordeTia
{
	/// <summary>
	/// SQLite connection opened for reading and writing. The file is created if it is missing.
	/// </summary>
	public class Database : SQLiteConnection
	{
        /// <summary>
        /// FullMutex opens SQLite in serialized mode, so the one connection can be shared across
        /// threads.
        /// </summary>
        public Database(String path, ISQLitePlatform platform ) : base(platform, path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex)
		{
		}
	}

	public sealed class DBHandler
	{
		/// <summary>
		/// volatile makes the double-checked read in getInstance see a fully constructed instance.
		/// </summary>
		private static volatile DBHandler dbHandler;
		private static object syncRoot = new Object();
		private IDependencyService _dependencyService;
		private Database _database;

		private DBHandler(){
			_dependencyService = new DependencyWrapper();
		}

		private DBHandler(IDependencyService dependencyService){
			_dependencyService = dependencyService;
		}

		// Sample implementation of singleton with thread lock.
		public static DBHandler getInstance(IDependencyService dependencyService = null){

			// Double-checked locking: only the first call builds the instance, and
			// dependencyService counts only then. On later calls the argument is ignored and the
			// existing instance is returned.
			if (dbHandler == null) {

				lock (syncRoot) {

					if (dbHandler == null) {
						if (dependencyService == null) {
							dbHandler = new DBHandler ();
						} else {
							dbHandler = new DBHandler (dependencyService);
						}
					}
				}
			}
			return dbHandler;
		}

		/// <summary>
		/// The path and platform come from the IDatabaseHelper service. CreateDatabaseSchema runs
		/// only when the connection is first made.
		/// </summary>
		public Database GetDatabase(){

			if (_database == null) {
				_database = new Database (_dependencyService
					.Get<IDatabaseHelper>()
					.DatabasePath, _dependencyService.Get<IDatabaseHelper>().SqlitePlatform);

				CreateDatabaseSchema ();
			}

			return _database;
		}

		/// <summary>
		/// CreateTable only adds tables that don't exist yet, so opening an existing file keeps its
		/// rows.
		/// </summary>
		private void CreateDatabaseSchema(){
			_database.CreateTable<UserDetail>();
			_database.CreateTable<Asset>();
			_database.CreateTable<ProductFamily>();
			_database.CreateTable<FENNODEXEvent>();
		}

		/// <summary>
		/// Like DeleteTable and ClearTable, this does nothing before GetDatabase has opened the
		/// connection.
		/// </summary>
		public void CreateDatabaseTable<T>(){
			if (_database != null) {
				_database.CreateTable<T> ();
			}
		}

		public void DeleteTable<T>(){
			if (_database != null) {
				_database.DropTable<T> ();
			}
		}

		public void ClearTable<T>(){
			if (_database != null) {
				_database.DeleteAll<T> ();
			}
		}

		/// <summary>
		/// Only assets and product families are removed. User details and cached events stay.
		/// </summary>
		public void ClearDatabase(){
			ClearTable<Asset>();
			ClearTable<ProductFamily>();
			// Do not clear the events table. As they will get removed once they are synced.
			// If the sync fails for some reason, at least they are cached locally.
		}

		/// <summary>
		/// True only after both getInstance and GetDatabase have run.
		/// </summary>
		public static bool isDBIntialized()
		{
			return dbHandler != null && dbHandler._database != null;
		}
	}


	public class DBTansactionHandler{
		
		/// <summary>
		/// Returns the first stored user, or null when the table is empty (First throws) or any
		/// other error occurs.
		/// </summary>
		public UserDetail GetUserDetail(){

			UserDetail userDetailObj = null;
			try{
				userDetailObj = DBHandler.getInstance ()
					.GetDatabase ()
					.Table<UserDetail> ()
					.ToList ().First ();
			}catch(Exception e){
			}

			return userDetailObj;
		}

		/// <summary>
		/// InsertAll runs inside one transaction. A missing Asset table is reported as
		/// TableNotCreated, and getAssetList reacts to that by creating the table. Other SQLite
		/// errors are rethrown unchanged.
		/// </summary>
		public void AddAssets(List<Asset> assets){
			try{
				DBHandler.getInstance ().GetDatabase ().InsertAll (assets,true);
			}catch(SQLiteException e){
                if (e.Message != null && e.Message.Equals ("no such table: Asset")) {
					throw new DatabaseException (DatabaseException.TableNotCreated);
				}
				throw;
			}catch(NullReferenceException)
			{
				throw new DatabaseException (DatabaseException.NullInsertion);
			}
		}

		/// <summary>
		/// A missing table throws TableNotCreated. Any other SQLite error is swallowed and null is
		/// returned. An empty table gives an empty list.
		/// </summary>
		public List<Asset> GetAssets(){
			List<Asset> assetList = null;
			try{
				assetList = DBHandler.getInstance ()
					.GetDatabase ()
					.Table<Asset> ()
					.ToList ();
			}catch(SQLiteException e){
				if (e.Message != null && e.Message.Equals ("no such table: Asset")) {
					throw new DatabaseException(DatabaseException.TableNotCreated);
				}
			}
			return assetList;
		}

		/// <summary>
		/// UserDetail declares no primary key, so each call adds another row. login clears the
		/// table first so that GetUserDetail's First finds the current user.
		/// </summary>
		public void AddUserDetail(UserDetail user)
		{
			DBHandler.getInstance ().GetDatabase ().Insert (user);
		}

		public void AddProductFamilyDetail(List<ProductFamily> products)
		{
			DBHandler.getInstance ().GetDatabase ().InsertAll (products,true);
		}

		public List<ProductFamily> GetProductFamily()
		{
			List<ProductFamily> products = null;
			try
			{
				products = DBHandler.getInstance ()
					.GetDatabase ()
					.Table<ProductFamily> ()
					.ToList ();
			}catch(SQLiteException e){
				if (e.Message !=  null && e.Message.Equals ("no such table: ProductFamily")) {
					throw new DatabaseException (DatabaseException.TableNotCreated);
				}
			}
			return products;
		}

		public void CreateTable<T>()
		{
			DBHandler.getInstance ().CreateDatabaseTable<T> ();
		}

		public void DeleteTable<T>()
		{
			DBHandler.getInstance ().DeleteTable<T> ();
		}

		public void ClearTable<T>()
		{
			DBHandler.getInstance ().ClearTable<T> ();
		}

		/// <summary>
		/// Sets Count to "0" on each asset object and then writes them all back by primary key in
		/// one transaction. A null list does nothing.
		/// </summary>
		public void ResetAssetCycleCount(List<Asset> asset)
		{
			if (asset != null) {
				asset = asset.Select (x => {
					x.Count = "0";
					return x;
				}).ToList ();
				DBHandler.getInstance().GetDatabase().UpdateAll(asset, true);
			}
		}

		public void UpdateAsset(Asset asset)
		{
			DBHandler.getInstance().GetDatabase().Update(asset);
		}

		/// <summary>
		/// Looks up by primary key. SQLite.Net's Get throws when no row matches.
		/// </summary>
		public Asset getAssetByUID(string assetUID)
		{
			return DBHandler.getInstance().GetDatabase().Get<Asset>(assetUID);
		}

		/// <summary>
		/// Events stay in this table until RemoveEvent or RemoveEvents deletes them. ClearDatabase
		/// leaves them alone.
		/// </summary>
		public void CacheEvent(FENNODEXEvent newEvent)
		{
			DBHandler.getInstance ().GetDatabase ().Insert (newEvent);
		}

		public void RemoveEvent(FENNODEXEvent fennodexEvent)
		{
			DBHandler.getInstance ().GetDatabase ().Delete (fennodexEvent);
		}

		public List<FENNODEXEvent> GetAllEvents()
		{
			return DBHandler.getInstance ().GetDatabase ().Table<FENNODEXEvent> ().ToList();
		}

		public void DeleteDatabase()
		{
			DBHandler.getInstance ().ClearDatabase ();
		}

		public bool isDBInitialized()
		{
			return DBHandler.isDBIntialized ();
		}

		/// <summary>
		/// Each event is deleted in a separate call, not in one transaction.
		/// </summary>
		public void RemoveEvents(List<FENNODEXEvent> events)
		{
			foreach (var eve in events) {
				DBHandler.getInstance ().GetDatabase ().Delete (eve);
			}
		}
	}
}
