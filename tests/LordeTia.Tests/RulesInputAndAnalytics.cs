/*
 * Checks the login view model's input rules and how analytics events are named and valued. Track
 * sends an event through AnalyticsEventManager and reads back the newest event the recording
 * handler received, so the assertions see the mapped category, action, label and value.
 */
using Xunit;
using Category = LordeTia.AnalyticsEventConstants.AnalyticsEventCategory;
using Action = LordeTia.AnalyticsEventConstants.AnalyticsEventAction;

namespace LordeTia.Tests
{
	[Collection("Rules")]
	public class RulesInputAndAnalytics
	{
		public RulesInputAndAnalytics()
		{
			Rig.Init();
		}

		[Theory]
		[InlineData("john.doe@site-name.com", true)]
		[InlineData("john.doe.site.com", false)]   // no @
		[InlineData("john@site", false)]           // no top-level domain
		[InlineData(".john@site.com", false)]      // leading dot
		[InlineData("john.@site.com", false)]      // dot before @
		public void EmailFormatIsChecked(string email, bool valid)
		{
			// Each case builds its own view model over the rig's stub services.
			Assert.Equal(valid, new LoginViewModel(Rig.Services).checkIfValidEmailAddress(email));
		}

		[Theory]
		[InlineData(null, true)]
		[InlineData("", true)]
		[InlineData(" ", false)]
		public void EntryIsEmptyOnlyWhenNullOrBlankLength(string value, bool empty)
		{
			// A single space counts as filled, because only null or zero length is treated as
			// empty.
			Assert.Equal(empty, new LoginViewModel(Rig.Services).CheckIfEntryEmpty(value));
		}

		static AnalyticEvent Track(Category category, Action action, string label)
		{
			AnalyticsEventManager.AnalyticTrackedEvent(null, new AnalyticEventArgs(category, action, label));
			// The event list is locked as the handler locks it when adding; its last entry is the
			// event just tracked.
			lock (Rig.Analytics.Events)
				return Rig.Analytics.Events[Rig.Analytics.Events.Count - 1];
		}

		[Fact]
		public void EveryCategoryAndActionMapsToItsName()
		{
			var categories = new[] { "Login", "Account", "Asset Listing", "Asset Detail", "Logout", "Location" };
			var actions = new[] { "Language", "Remember", "Forgot", "Sign In", "Selection", "Search", "Filter", "Load Truck", "Dump", "Load", "Logout", "Settings" };

			// The expected arrays follow the enum declaration order, so adding or reordering an
			// enum member changes the expected list.
			Assert.Equal(categories, Enum.GetValues<Category>().Select(c => Track(c, Action.Load, "Click").EventCategory));
			Assert.Equal(actions, Enum.GetValues<Action>().Select(a => Track(Category.EventCategoryLogin, a, "Click").EventAction));
		}

		[Fact]
		public void ConfirmAndSuccessCarryValueOneOthersNone()
		{
			// A sign-in success sent through the view model is recorded under the Login category
			// with value 1.
			new LoginViewModel(Rig.Services).sendAnalyticEvent(Action.SignIn, AnalyticsEventConstants.EventLabelSuccess);
			AnalyticEvent success;
			lock (Rig.Analytics.Events)
				success = Rig.Analytics.Events[Rig.Analytics.Events.Count - 1];
			Assert.Equal(("Login", "Sign In", "Success", 1L), (success.EventCategory, success.EventAction, success.EventLabel, success.EventValue));

			Assert.Equal(1, Track(Category.EventCategoryAssetDetail, Action.Dump, AnalyticsEventConstants.EventLabelConfirm).EventValue);
			// Confirm carries value 1, while Undo carries long.MinValue, which stands for no
			// value.
			Assert.Equal(long.MinValue, Track(Category.EventCategoryAssetDetail, Action.Dump, AnalyticsEventConstants.EventLabelUndo).EventValue);
		}
	}
}
