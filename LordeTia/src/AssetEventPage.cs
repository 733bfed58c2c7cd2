using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
using LordeTia.Language;

namespace LordeTia
{
	/// <summary>
	/// The asset detail screen, where each load and dump is recorded. The action button must be
	/// held for HOLD_SECS; then the step is confirmed or undone. The state is kept per asset in
	/// UserDefaultsHandler as a JSON list of AssetStateDetails.
	/// </summary>
	public class AssetEventPage : ContentPage
	{
		static readonly int HOLD_SECS = 3;

		AssetListModel asset;
		EventContext eventContext;

		Button actionButton;
		StackLayout warningLayout;
		Label warningLabel;
		StackLayout intermediateLayout;
		Label intermediateLabel;
		Button confirmButton;
		Button undoButton;

		bool isPressed;
		// Numbers each press, so a timer left from an earlier press does not complete a later one.
		int pressCount;

		public AssetEventPage (AssetListModel asset)
		{
			this.asset = asset;
			BindingContext = asset;
			Title = AppLanguageResources.assetDetailTitle;

			eventContext = GetSavedEventContext ();

			CreateUI ();
			ShowActionButton ();
		}

		void CreateUI ()
		{
			var assetNameLabel = new Label { FontAttributes = FontAttributes.Bold, FontSize = 20, HorizontalOptions = LayoutOptions.Center };
			assetNameLabel.SetBinding (Label.TextProperty, "AssetDetail.AssetName");

			var countLabel = new Label { HorizontalOptions = LayoutOptions.Center };
			countLabel.SetBinding (Label.TextProperty, "CountLabelText");

			var targetCountLabel = new Label { Text = AppLanguageResources.TargetCountLblTxt };
			var targetCountValueLabel = new Label ();
			targetCountValueLabel.SetBinding (Label.TextProperty, "AssetDetail.TargetCount");

			actionButton = new Button {
				TextColor = Color.FromHex (UIConstants.WhiteColor),
				HeightRequest = 120,
				WidthRequest = 120,
				HorizontalOptions = LayoutOptions.Center,
			};
			actionButton.Pressed += OnActionPressed;
			actionButton.Released += OnActionReleased;

			warningLabel = new Label { TextColor = Color.FromHex (UIConstants.WarningTextYellowColor), VerticalOptions = LayoutOptions.Center };
			warningLayout = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center,
				Children = { new Image { Source = UIConstants.WarningIcon }, warningLabel }
			};

			intermediateLabel = new Label { HorizontalOptions = LayoutOptions.Center };
			confirmButton = new Button {
				TextColor = Color.FromHex (UIConstants.WhiteColor),
				BackgroundColor = Color.FromHex (UIConstants.btnColor),
			};
			confirmButton.Clicked += OnConfirmClicked;
			undoButton = new Button { Text = AppLanguageResources.undoBtnTxt };
			undoButton.Clicked += OnUndoClicked;
			intermediateLayout = new StackLayout {
				Children = { intermediateLabel, confirmButton, undoButton }
			};

			Content = new StackLayout {
				Padding = new Thickness (20),
				Spacing = 15,
				Children = {
					assetNameLabel,
					countLabel,
					new StackLayout {
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.Center,
						Children = { targetCountLabel, targetCountValueLabel }
					},
					actionButton,
					warningLayout,
					intermediateLayout
				}
			};
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			FENNODEXStackPageTracker.getInstance ().onAppearingCalled (typeof(AssetEventPage).Name);
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			FENNODEXStackPageTracker.getInstance ().onDisAppearingCalled ();
		}

		/// <summary>
		/// The asset's saved state, else the first state of its product type.
		/// </summary>
		EventContext GetSavedEventContext ()
		{
			EventContext context = null;
			AssetStateDetails savedState = GetSavedAssetStates ().FirstOrDefault (x => x.assetUid == asset.AssetDetail.AssetUID);
			if (savedState.assetState != null) {
				context = AssetStateUtil.DecodeAssetState (savedState.assetState);
			}
			if (context == null) {
				AssetStates firstState = asset.ProductType == ProductTypeEnum.LOADONLY ? AssetStates.LOADONLY : AssetStates.LOAD;
				context = AssetStateUtil.DecodeAssetState (firstState.ToString ());
			}
			return context;
		}

		List<AssetStateDetails> GetSavedAssetStates ()
		{
			List<AssetStateDetails> assetStates = null;
			try {
				assetStates = JsonConvert.DeserializeObject<List<AssetStateDetails>> (new UserDefaultsHandler ().GetAssetState ());
			} catch (KeyNotFoundException) {
				// No asset has a saved state yet.
			}
			return assetStates ?? new List<AssetStateDetails> ();
		}

		/// <summary>
		/// Replaces this asset's entry in the saved list with its current state.
		/// </summary>
		void SaveAssetState ()
		{
			List<AssetStateDetails> assetStates = GetSavedAssetStates ();
			assetStates.RemoveAll (x => x.assetUid == asset.AssetDetail.AssetUID);
			assetStates.Add (new AssetStateDetails { assetUid = asset.AssetDetail.AssetUID, assetState = eventContext.getState ().GetAssetStateEnum () });
			new UserDefaultsHandler ().SetAssetState (JsonConvert.SerializeObject (assetStates));
		}

		void ShowActionButton ()
		{
			AssetActionState state = eventContext.getState ();
			actionButton.Text = state.getStateLabel ();
			actionButton.BackgroundColor = Color.FromHex (state.getStateColor ());
			actionButton.IsVisible = true;
			warningLayout.IsVisible = false;
			intermediateLayout.IsVisible = false;
		}

		void ShowIntermediateView ()
		{
			AssetActionState state = eventContext.getState ();
			intermediateLabel.Text = state.getIntermediateMessage ();
			confirmButton.Text = state.getIntermediateBtnText ();
			actionButton.IsVisible = false;
			warningLayout.IsVisible = false;
			intermediateLayout.IsVisible = true;
		}

		void OnActionPressed (object sender, EventArgs e)
		{
			warningLayout.IsVisible = false;
			isPressed = true;
			int thisPress = ++pressCount;
			Device.StartTimer (TimeSpan.FromSeconds (HOLD_SECS), () => {
				// Completes only if this press is still held.
				if (isPressed && thisPress == pressCount) {
					isPressed = false;
					ShowIntermediateView ();
				}
				return false;
			});
		}

		void OnActionReleased (object sender, EventArgs e)
		{
			// Still pressed means released before the hold completed.
			if (isPressed) {
				isPressed = false;
				warningLabel.Text = StringConstants.WarningMessage + eventContext.getState ().getStateLabel ();
				warningLayout.IsVisible = true;
			}
		}

		/// <summary>
		/// Records the step: the event, the count when the step ends a cycle (a dump, or a truck
		/// load of a load only machine), the next state and the analytics event.
		/// </summary>
		void OnConfirmClicked (object sender, EventArgs e)
		{
			AssetActionState state = eventContext.getState ();
			EventGenerator.getInstance ().GenerateEvent (state.GetAssetStateEnum (), asset.AssetDetail.AssetUID);

			if (state is DumpState || state is LoadTruckState) {
				IncrementCount ();
			}

			state.performOperation (eventContext);
			SaveAssetState ();

			AnalyticsEventManager.AnalyticTrackedEvent (this, new AnalyticEventArgs (AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAssetDetail, state.getAnalyticEventName (), AnalyticsEventConstants.EventLabelConfirm));
			ShowActionButton ();
		}

		/// <summary>
		/// Counts on from the stored asset, so a reset made while this page was open is kept.
		/// </summary>
		void IncrementCount ()
		{
			DBTansactionHandler transactionHandler = new DBTansactionHandler ();
			Asset assetDetail = transactionHandler.getAssetByUID (asset.AssetDetail.AssetUID);
			assetDetail.Count = (Convert.ToInt32 (assetDetail.Count) + 1).ToString ();
			transactionHandler.UpdateAsset (assetDetail);
			asset.Update (AssetListModel.GetCountLabelText (asset.ProductType, assetDetail.Count), asset.ProductType, assetDetail);
		}

		void OnUndoClicked (object sender, EventArgs e)
		{
			AnalyticsEventManager.AnalyticTrackedEvent (this, new AnalyticEventArgs (AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAssetDetail, eventContext.getState ().getAnalyticEventName (), AnalyticsEventConstants.EventLabelUndo));
			ShowActionButton ();
		}
	}
}
