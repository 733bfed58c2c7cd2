namespace LordeTia.Tests
{
	public class JobOnboardingTests
	{
		[Fact]
		public void OnboardingResumesAtItsStepThenLeadsToSignIn()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var first = phone.Run(server, "swipe left", "swipe right", "swipe left", "swipe left");
			Assert.Contains("Label \"Welcome to\"", first.After("swipe right"));
			Assert.Contains("Button \"Get Started\"", first.After("swipe left"));

			// A page is saved as it is left, so the next start resumes at the Load step.
			var second = phone.Run(server, "swipe left", "tap 3");
			Assert.StartsWith("==  (OnBoardingPage)\n  [1] Button \"Load\"", second.Text.Substring(second.Text.IndexOf("== ")));
			Assert.Contains("(LoginPage)", second.After("tap 3"));

			Assert.Contains("(LoginPage)", phone.Run(server).Text);
		}
	}
}
