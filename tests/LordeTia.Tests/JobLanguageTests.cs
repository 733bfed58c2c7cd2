/*
 * Walks a fresh phone through onboarding to sign-in, picks a language there, and checks that every
 * sign-in text changes and stays changed after a restart.
 */
namespace LordeTia.Tests
{
	public class JobLanguageTests
	{
		const string German = """
			  [1] StackLayout "Deutsch" (tap)
			  [2] Label "Deutsch"
			  [3] Label "Anmeldung"
			  [4] Entry "" placeholder "E-Mail"
			  [5] Entry "" placeholder "Passwort"
			  [6] Grid "checkbox_normal.png" (tap)
			  [7] Label "Erinnere dich!"
			  [8] Button "Zeichen"
			  [9] Label "Password vergessen?" (tap)
			""";

		[Fact]
		public void PickerChangesEveryTextOfSignInAndTheChoiceIsKept()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var first = phone.Run(server, "swipe left", "swipe left", "tap 3", "tap 1", "pick 11 1");
			Assert.Contains(German, first.After("pick 11 1"));

			// A run with no commands only prints the first screen, so the login page must already
			// show the German texts when the app starts again.
			Assert.Contains("(LoginPage)\n" + German, phone.Run(server).Text);
		}
	}
}
