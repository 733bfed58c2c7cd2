/*
 * Signs in with an account that has several customers and picks the first customer twice, checking
 * its assets are shown both times; then a pick of the second customer fails offline, and the pick
 * after reconnecting has to fetch that customer's assets.
 */
namespace LordeTia.Tests
{
	public class JobAccountSelectionTests
	{
		[Fact]
		public void AssetsAreFetchedForACustomerAndReusedWhenStoredForIt()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8",
				"pick 1 0", "back", "pick 1 0", "back",
				// A fetch that fails leaves nothing of the previous customer to reuse.
				"network off", "pick 1 1", "answer OK", "network on", "pick 1 1");
			Assert.Contains("0 \"NF Artic Truck 1", run.After("pick 1 0"));
			Assert.Contains("List: 0 \"RB Artic Truck 1 / Cycle Count : 0\" | 1 \"RB Artic Truck 2", run.After("pick 1 1"));
			// Only two asset-list requests succeed: one for the first customer, reused on its
			// second pick, and one for the second customer after the network returns.
			Assert.Equal(2, server.Lines.Count(line => line.StartsWith("GET ") && line.EndsWith("/asset/list 200")));
		}
	}
}
