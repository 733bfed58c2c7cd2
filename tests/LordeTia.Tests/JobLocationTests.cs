/*
 * Turns location off, then starts again and checks that the location dialog appears and that its
 * Go to Settings answer opens the system location settings.
 */
namespace LordeTia.Tests
{
	public class JobLocationTests
	{
		[Fact]
		public void WithLocationOffStartAsksToOpenTheLocationSettings()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			// The run that turns location off must not show the dialog itself.
			Assert.DoesNotContain("!! DIALOG", phone.Run(server, "location off").Text);

			var run = phone.Run(server, "answer Go to Settings");
			Assert.Contains("!! DIALOG ALERT: Location disabled. To enable location, click 'Go to settings' [Go to Settings] [Cancel]", run.Text);
			Assert.Contains(">> start android.settings.LOCATION_SOURCE_SETTINGS", run.After("answer Go to Settings"));
		}
	}
}
