/*
 * After sign-in, a restart resumes at account selection. Once an account is picked, a restart
 * resumes at the asset list, and back from that list leads to account selection.
 */
namespace LordeTia.Tests
{
	public class JobRestartTests
	{
		static string FirstScreen(Transcript run)
		{
			// Returns the text from the first "== " screen header onward, which skips whatever the
			// launcher prints before its first screen.
			return run.Text.Substring(run.Text.IndexOf("== "));
		}

		[Fact]
		public void RestartResumesAtAccountSelectionOrTheAssetListAndBackReturns()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8");
			Assert.StartsWith("== Account Selection (AccountSelectionPage)", FirstScreen(phone.Run(server, "pick 1 1")));

			var list = phone.Run(server, "back");
			Assert.StartsWith("== Assets (AssetListPage)", FirstScreen(list));
			Assert.Contains("0 \"RB Artic Truck 1 / Cycle Count : 0\"", FirstScreen(list));
			Assert.Contains("(AccountSelectionPage)", list.After("back"));
		}
	}
}
