/*
 * Checks that Load counts go back to zero at the midnight alarm, which also shows an alert, and on
 * a start after the stored date of the last check is moved back a day, while a plain restart on
 * the same day keeps the count.
 */
using System.Globalization;
using System.Xml.Linq;

namespace LordeTia.Tests
{
	public class JobDailyResetTests
	{
		[Fact]
		public void CountsGoToZeroAtTheMidnightAlarmAndOnStartAfterADateChange()
		{
			using var server = new OperatorServer();
			using var phone = new Phone();
			var run = phone.Run(server, "swipe left", "swipe left", "tap 3", "type 4 omar.diaz@example.com", "type 5 Loader#2024", "tap 8",
				"pick 4 1", "hold 5 3", "tap 6", "back", "alarm", "answer OK", "pick 4 1", "hold 5 3", "tap 6");
			Assert.Contains("1 \"LS Excavator 1 / Load Count : 1\"", run.After("back"));
			Assert.Contains("1 \"LS Excavator 1 / Load Count : 0\"", run.After("alarm"));
			Assert.Contains("!! ALERT ALERT: Cycle/Load count has been reset [OK]", run.After("alarm"));
			// A second run with no steps keeps the count of 1 recorded after the alarm.
			Assert.Contains("1 \"LS Excavator 1 / Load Count : 1\"", phone.Run(server).Text);

			// The stored date of the last check made yesterday's.
			string prefs = Path.Combine(phone.Home, ".local/share/android-standin/shared_prefs/default_preferences.xml");
			// The preferences file is edited between runs, so the next start reads the changed
			// date.
			var doc = XDocument.Load(prefs);
			doc.Root.Elements().Single(e => (string)e.Attribute("name") == "PREV_DATETIME_KEY").Value = DateTime.Today.AddDays(-1).ToString("g", CultureInfo.InvariantCulture);
			doc.Save(prefs);
			Assert.Contains("1 \"LS Excavator 1 / Load Count : 0\"", phone.Run(server).Text);
		}
	}
}
