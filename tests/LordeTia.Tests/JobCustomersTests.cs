/*
 * Signs in on two phones against one server: an account with three customers stops at account
 * selection without any asset request, while a single-customer account goes straight to its asset
 * list.
 */
namespace LordeTia.Tests
{
	public class JobCustomersTests
	{
		/// <summary>
		/// Builds the step list that signs in with the given credentials, so both phones follow the
		/// same path.
		/// </summary>
		static string[] SignIn(string email, string password)
		{
			return new[] { "swipe left", "swipe left", "tap 3", "type 4 " + email, "type 5 " + password, "tap 8" };
		}

		[Fact]
		public void SeveralCustomersLeadToAccountSelectionOneToItsAssets()
		{
			using var server = new OperatorServer();
			using var anna = new Phone();
			using var omar = new Phone();
			var several = anna.Run(server, SignIn("anna.berg@example.com", "Quarry#2024")).After("tap 8");
			Assert.Contains("(AccountSelectionPage)\n  [t1] toolbar Logout\n  [1] List: 0 \"NORTHFIELD QUARRY\" | 1 \"RIVERBEND CONSTRUCTION\" | 2 \"GRANITE HILLS MINING\"\n", several);
			Assert.DoesNotContain(server.Lines, line => line.Contains("/asset/list"));

			var one = omar.Run(server, SignIn("omar.diaz@example.com", "Loader#2024")).After("tap 8");
			Assert.Contains("(AssetListPage)", one);
			Assert.Contains("0 \"LS Artic Truck 1 / Cycle Count : 0\"", one);
			// Each sign-in asked for the customer list once.
			Assert.Equal(2, server.Lines.Count(line => line.StartsWith("GET ") && line.EndsWith("/customers/me 200")));
		}
	}
}
