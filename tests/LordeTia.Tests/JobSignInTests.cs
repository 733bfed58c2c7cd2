/*
 * Makes each sign-in mistake in turn and checks that its error alert appears in that order. It
 * then signs in with remember me ticked, logs out, and checks that the next start fills in both
 * fields.
 */
namespace LordeTia.Tests
{
	public class JobSignInTests
	{
		[Fact]
		public void EachMistakeShowsItsMessageAndRememberMeFillsTheFieldsNextTime()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3",
				"tap 8", "answer OK",
				"type 4 anna.berg@example.com", "tap 8", "answer OK",
				"type 4 anna.berg@example", "type 5 Quarry#2024", "tap 8", "answer OK",
				"type 4 anna.berg@example.com", "type 5 Quarry#2023", "tap 8", "answer OK",
				"type 5 Quarry#2024", "network off", "tap 8", "answer OK", "network on",
				"tap 6", "tap 8", "tap t1", "tap 3", "answer Logout");
			// Each search starts at the previous match, so a message that appears only before the
			// one it should follow fails the order check.
			int at = 0;
			foreach (var message in new[] { "Email entry empty", "Password entry empty", "Enter a valid email ID",
				"Invalid user credentials", "Check your network connections" })
			{
				at = run.Text.IndexOf("!! ALERT ERROR: " + message, at);
				Assert.True(at > 0, message + " missing or out of order in:\n" + run.Text);
			}
			Assert.Contains("(AccountSelectionPage)", run.After("tap 8"));

			var next = phone.Run(server).Text;
			Assert.Contains("[4] Entry \"anna.berg@example.com\"", next);
			// The stored password is shown masked with one star per character, and "Quarry#2024"
			// has 11 characters.
			Assert.Contains("[5] Entry \"***********\"", next);
		}
	}
}
