/*
 * Checks that the forgot-password step opens a reset page whose query ends with the language code
 * es_ES.
 */
namespace LordeTia.Tests
{
	public class JobForgotPasswordTests
	{
		[Fact]
		public void OpensTheResetAddressWithTheLanguagesCode()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "tap 1", "pick 11 2", "tap 9");
			Assert.Matches(@"\n>> open https://\S+/forgotpassword\.htm\?\S*&lang=es_ES\n", run.After("tap 9"));
		}
	}
}
