/*
 * Checks the first customer's asset list with per-asset counts, the category filter, search
 * narrowing and then emptying the list, and Back returning to account selection.
 */
namespace LordeTia.Tests
{
	public class JobAssetListTests
	{
		[Fact]
		public void ListShowsNamesAndCountsFiltersSearchesAndGoesBack()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8",
				"pick 1 0", "tap 1", "pick 7 3", "tap 1", "pick 7 0", "type 3 truck", "type 3 zzz", "back");
			Assert.Contains("List: 0 \"NF Artic Truck 1 / Cycle Count : 0\" | 1 \"NF Excavator 1 / Load Count : 0\" | 2 \"NF Haul Truck 1", run.After("pick 1 0"));
			Assert.Contains("List: 0 \"ALL\" | 1 \"HYDRAULIC EXCAVATOR\" | 2 \"WHEEL LOADERS\" | 3 \"ARTICULATED TRUCKS\"", run.After("tap 1"));
			// Choosing the fourth filter entry shows its name above an empty search bar and limits
			// the list to that category.
			Assert.Contains("[2] Label \"ARTICULATED TRUCKS\"\n  [3] SearchBar \"\" placeholder \"Search...\"\n  [4] List: 0 \"NF Artic Truck 1 / Cycle Count : 0\"\n", run.After("pick 7 3"));
			// With ALL chosen again, searching for "truck" keeps both trucks and drops the
			// excavator.
			Assert.Contains("[4] List: 0 \"NF Artic Truck 1 / Cycle Count : 0\" | 1 \"NF Haul Truck 1 / Cycle Count : 0\"\n", run.After("type 3 truck"));
			Assert.Contains("[4] Label \"No results found\"\n", run.After("type 3 zzz"));
			Assert.Contains("(AccountSelectionPage)", run.After("back"));
		}
	}
}
