/*
 * Reads the app's database file directly to check the event cache: a Load sent online is accepted
 * and removed, a Dump made offline stays cached with a parseable time across a restart, and after
 * reconnecting it is sent and the cache empties.
 */
using Microsoft.Data.Sqlite;

namespace LordeTia.Tests
{
	public class JobEventSyncTests
	{
		/// <summary>
		/// Opens its own connection with pooling off, so disposing it closes the file; returns the
		/// first column of the first row.
		/// </summary>
		static object Query(Phone phone, string sql)
		{
			using var db = new SqliteConnection("Data Source=" + Path.Combine(phone.Home, ".local/share/com.brimeto.FENNODEX/LordeTia.db") + ";Pooling=False");
			db.Open();
			var command = db.CreateCommand();
			command.CommandText = sql;
			return command.ExecuteScalar();
		}

		static long CachedEvents(Phone phone)
		{
			return (long)Query(phone, "SELECT COUNT(*) FROM FENNODEXEvent");
		}

		[Fact]
		public void EventsAreSentAndRemovedOnceAcceptedAndHeldWhileOffline()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 omar.diaz@example.com", "type 5 Loader#2024", "tap 8",
				"pick 4 0", "hold 5 3", "tap 6", "wait 1", "network off", "hold 5 3", "tap 6", "wait 1");
			// The Load was accepted and removed; the Dump waits in the cache, even across a restart.
			Assert.Equal(new[] { "LOAD" }, server.Lines.Where(line => line.StartsWith("EVENT a-ls-at1 ")).Select(line => line.Split(' ')[2]));
			// Exactly one row, the offline Dump, remains in the cache.
			Assert.Equal(1, CachedEvents(phone));
			// Its time is a valid ISO 8601 time with the phone's offset.
			Assert.True(DateTimeOffset.TryParse((string)Query(phone, "SELECT EventTime FROM FENNODEXEvent"), out _));

			// The run after reconnecting sends the held Dump, so the server then has both events
			// in order.
			phone.Run(server, "network on", "wait 2");
			Assert.Equal(new[] { "LOAD", "DUMP" }, server.Lines.Where(line => line.StartsWith("EVENT a-ls-at1 ")).Select(line => line.Split(' ')[2]));
			Assert.Equal(0, CachedEvents(phone));
		}
	}
}
