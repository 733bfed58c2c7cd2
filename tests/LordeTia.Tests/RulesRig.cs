// Test doubles for the rule tests: an in-memory IUserDefaults, a temp-file IDatabaseHelper, a
// recording analytics handler and a scripted IRestService, put in place once for the process.
using System.Collections.Concurrent;
using System.Reflection;
using LordeTia.RestService;
using SQLite.Net.Interop;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace LordeTia.Tests
{
	/// <summary>
	/// Names the collection that the rule test classes join, so that xUnit runs them one after
	/// another over this shared static rig.
	/// </summary>
	[CollectionDefinition("Rules")]
	public class RulesCollection { }

	/// <summary>
	/// Holds one set of test doubles for the whole process. State carries over from test to test,
	/// so each test clears or resets what it reads.
	/// </summary>
	public static class Rig
	{
		public static readonly MemoryDefaults Defaults = new MemoryDefaults();
		public static readonly RecordingAnalytics Analytics = new RecordingAnalytics();
		public static readonly FakeRest Rest = new FakeRest();
		public static readonly DependencyStub Services = new DependencyStub();
		/// <summary>
		/// This flag is set on the first Init, so later calls return at once.
		/// </summary>
		static bool ready;

		public static void Init()
		{
			if (ready)
				return;
			ready = true;
			// DependencyService.Get asks Device.PlatformServices for the assemblies to scan; none here,
			// the services are registered by hand.
			Device.PlatformServices = DispatchProxy.Create<IPlatformServices, NoPlatform>();
			// IUserDefaults is registered with both the Forms DependencyService and the rig's own
			// stub, so code reaching it either way gets the same MemoryDefaults.
			DependencyService.RegisterSingleton<IUserDefaults>(Defaults);
			Services.Register<IUserDefaults>(Defaults);
			// The database lives in a temp file that is deleted when the process exits.
			var database = new TempDatabase();
			Services.Register<IDatabaseHelper>(database);
			AppDomain.CurrentDomain.ProcessExit += (s, e) => database.DeleteDatabaseFile();
			// The database handler and the analytics manager get the rig's stub services and
			// recording handler here, before any test uses them.
			DBHandler.getInstance(Services);
			AnalyticsEventManager.getInstance(Analytics);
			// The app's API manager goes through FakeRest, so no call made by the rule tests
			// reaches a network.
			App.fennodexAPIManager = new VSSAPIManager(Rest);
		}

		/// <summary>A signed-in user whose stored token "old" expires at the given time.</summary>
		public static void SignIn(DateTime expiry)
		{
			// Replaces any stored user with one holding access token "old", refresh token "r1" and
			// uuid "u1".
			var db = new DBTansactionHandler();
			db.ClearTable<UserDetail>();
			db.AddUserDetail(new UserDetail { access_token = "old", refresh_token = "r1", uuid = "u1" });
			// Written with seconds, so the margin is checked to the second.
			Defaults.setStringPrefrence(UserDefaultsHandler.ACCESSTOKEN_EXPIRY_KEY, expiry.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public static T Field<T>(object obj, Type owner, string name)
		{
			// The owner must be the type that declares the field. A private field of a base class
			// is not found through a derived type, which is why callers pass the base sync manager
			// type.
			return (T)owner.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		public static void WaitFor(Func<bool> done)
		{
			// Polls every 20 ms for up to ten seconds. The last result is asserted, so a condition
			// that is still false when time runs out fails the test.
			var end = DateTime.Now.AddSeconds(10);
			bool isDone;
			while (!(isDone = done()) && DateTime.Now < end)
				Thread.Sleep(20);
			Assert.True(isDone, "timed out");
		}
	}

	/// <summary>
	/// Stands in for the Forms platform services. Only GetAssemblies is answered, with an empty
	/// array; any other member throws NotSupportedException naming it.
	/// </summary>
	public class NoPlatform : DispatchProxy
	{
		protected override object Invoke(MethodInfo method, object[] args)
		{
			if (method.Name == "GetAssemblies")
				return new Assembly[0];
			throw new NotSupportedException(method.Name);
		}
	}

	public class MemoryDefaults : IUserDefaults
	{
		/// <summary>
		/// Values of every type share one dictionary. A missing key reads as null, 0 or false, and
		/// reading a key as another type than it was written with throws InvalidCastException.
		/// </summary>
		readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

		public void setStringPrefrence(string key, string value) { values[key] = value; }
		public string getStringPreference(string key) { return values.TryGetValue(key, out var v) ? (string)v : null; }
		public void setIntPrefrence(string key, int value) { values[key] = value; }
		public int getIntPreference(string key) { return values.TryGetValue(key, out var v) ? (int)v : 0; }
		public void setBoolPreference(string key, bool value) { values[key] = value; }
		public bool getBoolPreference(string key) { return values.TryGetValue(key, out var v) && (bool)v; }
		/// <summary>
		/// Removes one key; a key that is not there is ignored.
		/// </summary>
		public void clearDefaults(string key) { values.TryRemove(key, out _); }
	}

	/// <summary>
	/// Serves as its own SQLite platform. The Guid gives each instance a database file of its own
	/// in the temp folder.
	/// </summary>
	public class TempDatabase : IDatabaseHelper, ISQLitePlatform
	{
		public ISQLitePlatform SqlitePlatform { get { return this; } }
		public string DatabasePath { get; } = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".db");
		public void DeleteDatabaseFile() { File.Delete(DatabasePath); }
	}

	public class RecordingAnalytics : IAnalyticsHandler
	{
		/// <summary>
		/// Readers lock this list as send does, because events may arrive from other threads.
		/// </summary>
		public readonly List<AnalyticEvent> Events = new List<AnalyticEvent>();

		public void initialize() { }
		public void send(AnalyticEvent analyticEvent) { lock (Events) Events.Add(analyticEvent); }
		public void sendActiveScreenName(string screenName) { }
	}

	public class FakeRest : IRestService
	{
		/// <summary>
		/// Decides what sendEventToServer returns, and tests swap it for a function that throws to
		/// imitate server and network failures.
		/// </summary>
		public Func<bool> Answer = () => true;
		public readonly List<string> Sent = new List<string>();
		public readonly List<string> TokensUsed = new List<string>();
		public int Refreshes;

		public int SentCount { get { lock (Sent) return Sent.Count; } }

		/// <summary>
		/// There is no await, so the method runs synchronously, and an exception from Answer comes
		/// back through the returned task.
		/// </summary>
		public async Task<bool> sendEventToServer(string json, string access_token)
		{
			// The JSON is recorded before Answer runs, so every send attempt is counted even when
			// the answer throws.
			lock (Sent) Sent.Add(json);
			return Answer();
		}

		public async Task<CustomerList> getCustomerList(string accessToken)
		{
			TokensUsed.Add(accessToken);
			return new CustomerList();
		}

		public async Task<UserDetail> getAccessTokenFromRefreshToken(UserDetail userDetail)
		{
			Refreshes++;
			// The refreshed user keeps the uuid and gets the tokens "new" and "r2" with a
			// 3600-second lifetime, which the refresh test reads back.
			return new UserDetail { access_token = "new", refresh_token = "r2", expires_in = "3600", uuid = userDetail.uuid };
		}

		/// <summary>
		/// Sign-in and asset download throw here, so a rule test that reaches either one fails.
		/// </summary>
		public Task<UserDetail> getUserDetails(string email, string password) { throw new NotSupportedException(); }
		public Task<List<Asset>> getAssetList(string customerUid, string access_token) { throw new NotSupportedException(); }
	}
}
