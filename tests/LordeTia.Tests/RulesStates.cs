/*
 * Checks stored state rules: the app state tracker's forward moves and step back, the day-change
 * check against the stored date, the onboarding page model's saved step, and the load and dump
 * asset states. App state, dates and the onboarding step are read through UserDefaultsHandler from
 * the rig's in-memory defaults, so tests reset what they read first.
 */
using Xunit;

namespace LordeTia.Tests
{
	[Collection("Rules")]
	public class RulesStates
	{
		public RulesStates()
		{
			Rig.Init();
		}

		static string Stored()
		{
			// Returns the app state name as it is stored in the defaults.
			return new UserDefaultsHandler().getAppState();
		}

		[Fact]
		public void AppStateMovesForwardAndRepeatsStayPut()
		{
			AppStateTrackerProxy.ResetState();
			Assert.Equal("INIT_STATE", Stored());
			AppStateTrackerProxy.onLoginAndCustomerRetrievalSuccessful();
			// A second successful login leaves the state at LOGGEDIN_STATE.
			AppStateTrackerProxy.onLoginAndCustomerRetrievalSuccessful();
			Assert.Equal("LOGGEDIN_STATE", Stored());
			AppStateTrackerProxy.onAccountSelected();
			Assert.Equal("ACCOUNTSELECTED_STATE", Stored());
			AppStateTrackerProxy.onAssetRetrievalSuccessful();
			// Selecting an account after the assets are downloaded does not move the state back.
			AppStateTrackerProxy.onAccountSelected();
			Assert.Equal("ASSET_DOWNLOADED_STATE", Stored());
		}

		[Fact]
		public void PrevStateGoesBackFromTheAssetListToAccountSelection()
		{
			AppStateTrackerProxy.ResetState();
			AppStateTrackerProxy.onAssetRetrievalSuccessful();
			AppStateTrackerProxy.SetPrevState();
			Assert.Equal("LOGGEDIN_STATE", Stored());
			// A second step back from LOGGEDIN_STATE stays at LOGGEDIN_STATE.
			AppStateTrackerProxy.SetPrevState();
			Assert.Equal("LOGGEDIN_STATE", Stored());
		}

		[Theory]
		[InlineData(1, true)]
		[InlineData(0, false)]
		[InlineData(null, false)]   // nothing stored yet
		public void DateMismatchOnlyForAnEarlierStoredDayAndTodayIsStored(int? daysAgo, bool mismatch)
		{
			var prefs = new UserDefaultsHandler();
			// The stored date is removed first, so the null case sees nothing stored; with nothing
			// stored there is no mismatch.
			Rig.Defaults.clearDefaults(UserDefaultsHandler.PREV_DATETIME_KEY);
			if (daysAgo != null)
				prefs.setCurrentDate(DateTime.Today.AddDays(-daysAgo.Value));
			Assert.Equal(mismatch, DateUtility.IsDateMismatch());
			// Every case ends with today stored, whether or not a mismatch was reported.
			Assert.Equal(DateTime.Today, prefs.getPrevDate().Date);
		}

		[Fact]
		public void OnboardingResumeKeepsItsStepAndATapMovesOnlyTheNewestModel()
		{
			var prefs = new UserDefaultsHandler();
			prefs.setOnBoardingState(1);
			// A model created for the Load page leaves the stored step at 1.
			var earlier = new SwitcherPageViewModel(OnBoardingPageEnum.LOAD_PAGE);
			Assert.Equal(1, prefs.getOnBoardingState());

			var current = new SwitcherPageViewModel(OnBoardingPageEnum.WELCOME_PAGE);
			// The tap handler is static, and only the newest model moves, to page index 1; the
			// earlier model stays at 1.
			SwitcherPageViewModel.onNextButtonTap(null, EventArgs.Empty);
			Assert.Equal((1, 1), (current.CurrentPage.PageIndex, earlier.CurrentPage.PageIndex));
		}

		[Fact]
		public void LoadAndDumpAlternate()
		{
			// The stored name "LOAD" decodes to a context whose state is LoadState, and each
			// performOperation switches that context's state.
			EventContext ctx = AssetStateUtil.DecodeAssetState("LOAD");
			Assert.IsType<LoadState>(ctx.getState());
			ctx.getState().performOperation(ctx);
			var dump = ctx.getState();
			Assert.Equal(("DUMP", AnalyticsEventConstants.AnalyticsEventAction.Dump, UIConstants.BlueColor), (dump.GetAssetStateEnum(), dump.getAnalyticEventName(), dump.getStateColor()));
			// A saved state name decodes back to the same state.
			ctx = AssetStateUtil.DecodeAssetState(dump.GetAssetStateEnum());
			Assert.IsType<DumpState>(ctx.getState());
			ctx.getState().performOperation(ctx);
			Assert.Equal(("LOAD", UIConstants.RedColor), (ctx.getState().GetAssetStateEnum(), ctx.getState().getStateColor()));
		}

		[Fact]
		public void LoadTruckStaysLoadTruck()
		{
			// "LOADONLY" decodes to LoadTruckState, and performing its operation leaves that state
			// in place.
			EventContext ctx = AssetStateUtil.DecodeAssetState("LOADONLY");
			ctx.getState().performOperation(ctx);
			Assert.IsType<LoadTruckState>(ctx.getState());
			Assert.Equal(("LOADONLY", AnalyticsEventConstants.AnalyticsEventAction.LoadTruck), (ctx.getState().GetAssetStateEnum(), ctx.getState().getAnalyticEventName()));
		}
	}
}
