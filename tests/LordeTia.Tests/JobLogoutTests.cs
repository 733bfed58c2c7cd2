/*
 * Signs in, then opens logout from the toolbar twice. Cancel must leave the user on account
 * selection, Logout must return to sign-in, and the next start must open at sign-in.
 */
namespace LordeTia.Tests
{
	public class JobLogoutTests
	{
		[Fact]
		public void LogoutFromTheMenuAsksCancelKeepsTheUserLogoutSignsOut()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8",
				"tap t1", "tap 3", "answer Cancel", "tap t1", "tap 3", "answer Logout");
			Assert.Contains("[3] Button \"Logout\"\n!! ALERT ALERT:  Do you want to logout?  [Logout] [Cancel]", run.After("tap 3"));
			// After Cancel, the last screen printed is the account list, with its toolbar logout
			// item still present.
			Assert.EndsWith("(AccountSelectionPage)\n  [t1] toolbar Logout\n  [1] List: 0 \"NORTHFIELD QUARRY\" | 1 \"RIVERBEND CONSTRUCTION\" | 2 \"GRANITE HILLS MINING\"\n", run.After("answer Cancel"));
			Assert.Contains("(LoginPage)", run.After("answer Logout"));

			// Because the user logged out, a fresh start must not resume at account selection.
			var next = phone.Run(server).Text;
			Assert.Contains("(LoginPage)", next);
			Assert.DoesNotContain("(AccountSelectionPage)", next);
		}
	}
}
