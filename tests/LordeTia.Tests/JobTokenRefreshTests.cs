/*
 * Runs the server with 30-second tokens, so every token is within a minute of expiry. It then
 * signs in, picks an account, and compares the server's request log with the expected order of
 * token and data calls.
 */
namespace LordeTia.Tests
{
	public class JobTokenRefreshTests
	{
		[Fact]
		public void EachCallWithATokenExpiringWithinAMinuteIsPrecededByARefresh()
		{
			using var server = new OperatorServer(tokenLifetimeSeconds: 30);
			using var phone = new Phone();
			phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 anna.berg@example.com", "type 5 Quarry#2024", "tap 8", "pick 1 0");
			// Method, last part of the path, status: sign-in, identity, then refresh before customers and assets.
			var calls = server.Lines.Where(line => line.StartsWith("GET ") || line.StartsWith("POST "))
				.Select(line => line.Split(' ')).Select(part => part[0] + " " + part[1].Substring(part[1].LastIndexOf('/') + 1) + " " + part[2]);
			// Each log line is split at spaces into method, path and status, and only the part of
			// the path after its last slash is kept. The sequence must match exactly, with nothing
			// extra.
			Assert.Equal(new[] { "POST token 200", "GET me 200", "POST token 200", "GET me 200", "POST token 200", "GET list 200" }, calls);
		}
	}
}
