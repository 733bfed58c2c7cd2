/*
 * Checks that Back on the account selection screen asks whether to exit, that Cancel closes the
 * dialog and stays there, and that OK finishes the app.
 */
namespace LordeTia.Tests
{
	public class JobExitTests
	{
		[Fact]
		public void BackAtTheRootAsksCancelStaysOkCloses()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8",
				"back", "answer Cancel", "back", "answer OK");
			Assert.Contains("!! DIALOG ALERT: Do you want to exit application? [OK] [Cancel]", run.After("back"));
			// After Cancel no dialog remains on screen.
			Assert.DoesNotContain("!! DIALOG", run.After("answer Cancel"));
			Assert.Contains("(AccountSelectionPage)", run.After("answer Cancel"));
			Assert.Contains("-- the app has finished", run.After("answer OK"));
		}
	}
}
