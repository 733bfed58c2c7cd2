/*
 * Holds the Load button too briefly, then long enough and undoes, then confirms Load, Dump, Load,
 * and moves between assets to check that each keeps its own button state and cycle count and that
 * the server gets only confirmed events.
 */
namespace LordeTia.Tests
{
	public class JobAssetDetailTests
	{
		[Fact]
		public void HoldThenConfirmMovesTheStateCountsCyclesAndKeepsTheStatePerAsset()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8",
				"pick 1 0", "pick 4 0", "hold 5 1", "hold 5 3", "tap 7",
				"hold 5 3", "tap 6", "hold 5 3", "tap 6", "hold 5 3", "tap 6",
				"back", "pick 4 2", "back", "pick 4 0");
			// A one-second hold is too short, so the button stays Load and a hint label appears
			// under it.
			Assert.Contains("[5] Button \"Load\"\n  [6] Label \"Must hold 3 secs to Load\"", run.After("hold 5 1"));
			Assert.Contains("[5] Button \"Load\"\n", run.After("tap 7"));
			// Load, Dump, Load: the Dump ended a cycle.
			Assert.Contains("[2] Label \"Cycle Count : 1\"\n  [3] Label \"Target Count\"\n  [4] Label \"40\"\n  [5] Button \"Dump\"\n", run.After("tap 6"));
			Assert.Contains("0 \"NF Artic Truck 1 / Cycle Count : 1\"", run.After("back"));
			// A different asset still starts at Load, while going back to the first asset shows
			// its Dump state and count kept.
			Assert.Contains("[5] Button \"Load\"\n", run.After("pick 4 2"));
			Assert.Contains("[2] Label \"Cycle Count : 1\"\n  [3] Label \"Target Count\"\n  [4] Label \"40\"\n  [5] Button \"Dump\"\n", run.After("pick 4 0"));
			// The Undo recorded nothing.
			Assert.Equal(new[] { "LOAD", "DUMP", "LOAD" }, server.Lines.Where(line => line.StartsWith("EVENT a-nf-at1 ")).Select(line => line.Split(' ')[2]));
		}
	}
}
