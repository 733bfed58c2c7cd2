/*
 * Signs in, picks a customer and an asset and confirms a Load, with waits between steps, then
 * checks that the analytics lines on the phone's output are exactly these, in this order.
 */
namespace LordeTia.Tests
{
	public class JobAnalyticsTests
	{
		[Fact]
		public void EventsAndScreenViewsReachTheAnalyticsService()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "wait 1", "tap 8",
				"wait 1", "pick 1 0", "wait 1", "pick 4 0", "hold 5 3", "tap 6");
			Assert.Equal(new[]
			{
				"GA view Login", "GA event Login/Sign In/Click", "GA event Login/Sign In/Success/1", "GA view Account",
				"GA event Account/Selection/Click", "GA view List", "GA event Asset Listing/Selection/Click", "GA view Detail",
				"GA event Asset Detail/Load/Confirm/1",
			}, run.Text.Split('\n').Where(line => line.StartsWith("GA ")));
		}
	}
}
