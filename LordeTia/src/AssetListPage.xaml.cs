/*
 * Shows the selected customer's assets as a list that can be filtered by product family and by
 * search text. When the page appears, the assets are loaded from the local database. If the
 * database is empty, they are fetched from the server, and a failed fetch retries through an
 * alert. Event handlers are subscribed in OnAppearing and removed in OnDisappearing, so each
 * appearance holds one subscription. A shared overlay, PageDisableLayout, is shown behind the
 * product family popup and behind the logout menu, and a tap on it closes both.
 */
using System;
using Xamarin.Forms;
using LordeTia.Language;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LordeTia
{
	public partial class AssetListPage : BaseContentPage
	{
		/// <summary>
		/// Created before InitializeComponent so that XAML bindings resolve against it. It supplies
		/// the product family list and runs the filtering.
		/// </summary>
		AssetListViewModel viewModel;
		/// <summary>
		/// Replaced after each successful server fetch so the popup lists the families of the new
		/// asset list.
		/// </summary>
		PopupViewModel popupViewModel;

		/// <summary>
		/// A single recognizer that InitPopUpList attaches to the dropdown layout.
		/// </summary>
		TapGestureRecognizer dropdownTapRecognizer = new TapGestureRecognizer();

		/// <summary>
		/// Set while an error alert or its retry is pending. OnAppearing checks it so that only one
		/// fetch loop runs.
		/// </summary>
		bool isNetworkAlertDisplayed;
		/// <summary>
		/// Keeps a second cycle count alert from stacking while one is on screen.
		/// </summary>
		bool isCycleCountAlertDisplayed;
        
        /// <summary>
        /// Static, so it is shared by every instance. Removing the handler in OnDisappearing stops
        /// selections from reaching pages that are no longer visible.
        /// </summary>
        public static EventHandler<PopupSelectionEventArgument> OnProductFamilySelected {get; set;}
        
		public AssetListPage()
		{
			viewModel = new AssetListViewModel();
			this.BindingContext = viewModel;

			// Must run before the init calls below, because they touch the named XAML elements.
			InitializeComponent();

			initNavBar();
			// Runs before InitPopUpList so that popupViewModel is set when its current selection
			// is read.
			initPopupViewModel();
            InitPopUpList();
			InitPageDisableLayout();

			NavigationPage.SetBackButtonTitle(this, AppLanguageResources.BackBtnText);

			// The back button is hidden unless there is more than one customer. With only one
			// customer there is no account selection page to return to.
			if(!CheckCustomerListExists())
			{
				NavigationPage.SetHasBackButton(this, false);
			}
		}

		/// <summary>
		/// Makes sure an AccountSelectionPage sits below this page when the user has more than one
		/// customer, so back navigation reaches it even if this page was pushed straight onto the
		/// stack.
		/// </summary>
		public void InsertPageIfRequired()
		{
			bool isAccountSelectionPageInNav = false;
			foreach (Page page in Navigation.NavigationStack){
				// The assignment inside the condition records the match before the loop breaks.
				if ((isAccountSelectionPageInNav = page.GetType() == typeof(AccountSelectionPage)))
				{
					break;
				}
			}

			if(!isAccountSelectionPageInNav){
				try{
					CustomerList customerList = GetCustomerList();
					if(CheckCustomerListExists())
					{
						Navigation.InsertPageBefore(new AccountSelectionPage(customerList.customer), this);
					}
				}catch (KeyNotFoundException){
				}
			}
		}
        
        protected override void OnAppearing()
        {
			base.OnAppearing();

			// Tap lock release: Handle_ItemSelected acquires the tap lock before pushing a page,
			// and releasing it here on return lets rows be tapped again.
			InsertPageIfRequired();

			TapLockExtensions.ReleaseTapLock(this);

			App.OnResuming += ResetCycleCountInUI;
            
            OnCancelInLogout += RemoveLogoutOnCancel;
            
            AssetSearchBar.TextChanged += viewModel.OnSearchTextChanged;

            FENNODEXStackPageTracker.getInstance().onAppearingCalled(typeof(AssetListPage).Name);
            
			OnProductFamilySelected += HandleProductFamilySelected;
            
            DBTansactionHandler dbHandler = new DBTansactionHandler();
            // The server is contacted only when the local database holds no assets. Otherwise the
            // list is rebuilt from stored data.
            if(dbHandler.GetAssets() == null || dbHandler.GetAssets().Count == 0){
                INetworkConnectivity networkInterface = DependencyService.Get<INetworkConnectivity>();
                if(!isNetworkAlertDisplayed)
                {
                    if(!networkInterface.isNetworkConnected()) {
                        displayNetworkErrorDialogAndRetry(AppLanguageResources.networkUnavailableMessage);
                    }
                    else
                    {
                        fetchAssetList();
                    }
                }
                
            }else{
                viewModel.UpdateListSource();
            }
            
            // Reapplies any leftover search text, because rebuilding the list source drops the
            // filter.
            searchIfSearchTextExists();
        }
        
        void RemoveLogoutOnCancel(object sender, EventArgs e)
        {
            LogoutMenu.IsVisible = false;
            PageDisableLayout.IsVisible = false;
        }
        
        /// <summary>
        /// Does nothing when no customer is stored. On success the list and the popup families are
        /// rebuilt; otherwise the retry alert is shown.
        /// </summary>
        async void fetchAssetList(){
            UserDefaultsHandler userDefaultsHandler = new UserDefaultsHandler();
            
            string customer = userDefaultsHandler.getCustomerSelection();
            if(customer != null){
                IProgressDialog progressDialog = DependencyService.Get<IProgressDialog>();
                progressDialog.Init(AppLanguageResources.AssetRetrieval, false);
                progressDialog.Show();
                
                TaskResponseModel taskResponse = await FENNODEXController.getInstance()
                .getAssetList(customer);
                
                progressDialog.Hide();
                isNetworkAlertDisplayed = false;
                
                if(taskResponse != null && taskResponse.isSuccessful){
					viewModel.UpdateListSource();
					initPopupViewModel();
                }else{
                    // Falls back to a generic message when there is no response or the response
                    // has no message text.
                    string errorMessage = taskResponse == null || taskResponse.message == null?
                        AppLanguageResources.unknownErrorMessage : taskResponse.message;
                    displayNetworkErrorDialogAndRetry(errorMessage);
                }
            }
        }
        
        /// <summary>
        /// Called from OnAppearing when offline and from fetchAssetList on failure. In the offline
        /// case the retry runs fetchAssetList after dismissal without checking connectivity again.
        /// </summary>
        async void displayNetworkErrorDialogAndRetry(string errorMessage){
            isNetworkAlertDisplayed = true;
            await DisplayAlert(AppLanguageResources.ErrorTitle, errorMessage, AppLanguageResources.okText);
            // Retries as soon as the alert is dismissed, so each failure shows a new alert and
            // loops until the fetch succeeds. If no customer is selected, fetchAssetList does
            // nothing and the loop ends.
            // The flag stays set while the list is loading; fetchAssetList clears it once the
            // answer is in, so OnAppearing starts no second fetch meanwhile.
            fetchAssetList();
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            
            App.OnResuming -= ResetCycleCountInUI;
            
            OnCancelInLogout -= RemoveLogoutOnCancel;
            
            AssetSearchBar.TextChanged -= viewModel.OnSearchTextChanged;
            
			OnProductFamilySelected -= HandleProductFamilySelected;

            FENNODEXStackPageTracker.getInstance().onDisAppearingCalled();
        }
        
        public void InitPageDisableLayout()
        {
            TapGestureRecognizer recognizer = new TapGestureRecognizer();
            recognizer.Tapped += (sender, e) =>
            {
                PageDisableLayout.IsVisible = false;
                PopUpView.IsVisible = false;
                LogoutMenu.IsVisible = false;
            };
            
          	PageDisableLayout.GestureRecognizers.Add(recognizer);
       	}
        
		/// <summary>
		/// If a product family is already selected, the popup is told which entry was previously
		/// chosen. A tap on the picker layout then opens the popup over the overlay.
		/// </summary>
		public void InitPopUpList()
		{
			if (popupViewModel != null)
			{
				PopupListObject selectedFamily = popupViewModel.GetSelectedProductFamilyListObject();

				if (selectedFamily.IsSelected)
				{
					PopUpView.prevSelected = selectedFamily;
				}
            }
            
            dropdownTapRecognizer.Tapped += (sender, e) =>
            { 
                PopUpView.IsVisible = true;
                PageDisableLayout.IsVisible = true;
            };
            ProductFamilyPickerLayout.GestureRecognizers.Add(dropdownTapRecognizer);
        }
        
		public void initPopupViewModel()
		{
			popupViewModel = new PopupViewModel(viewModel.GetCurrentProductFamilyList());
			PopUpView.BindingContext = popupViewModel;
		}
        
        public void initNavBar()
        {
            Title = AppLanguageResources.AssetListTitle;
            
            // The logout item closes the popup first, so only one panel shows at a time. It then
            // toggles the menu, and the overlay follows the menu's visibility.
            ToolbarItems.Add(new ToolbarItem(
                                 AppLanguageResources.logoutMenuLblText, UIConstants.LogoutIcon, () =>
                                 {
                                     if (PopUpView.IsVisible)
                                     {
                                         PopUpView.IsVisible = false;
                                     }
                                     LogoutMenu.IsVisible = !LogoutMenu.IsVisible;
                                     PageDisableLayout.IsVisible = LogoutMenu.IsVisible;
                                 })
                            );
        }

		public void HandleProductFamilySelected(object sender, PopupSelectionEventArgument e)
		{
			PopUpView.IsVisible = false;
			PageDisableLayout.IsVisible = false;

			// A null argument only closes the popup and leaves the current filter in place.
			if (e != null)
			{
				productFamilyLabel.Text = e.selectionName;
                // Analytics fires only when the selection carries a string.
                if(e.associatedObject != null && e.associatedObject is string){
                    string productFamilyName = (string)e.associatedObject;
                    AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAssetListing, AnalyticsEventConstants.AnalyticsEventAction.Filter, productFamilyName));
                }
				viewModel.SelectedProductFamily = e.selectionName;
				// Rebuilds the list for the new family, which drops any search filter; the next
				// line reapplies it.
				viewModel.ChangeListSource();
                searchIfSearchTextExists();
			}
		}

		/// <summary>
		/// Returns true to consume the press. The order matters: an open popup is closed first.
		/// With several customers the default back navigation returns to account selection.
		/// Otherwise ExitApp is raised if it is set. If none of these apply, false lets the
		/// platform handle the press.
		/// </summary>
		protected override bool OnBackButtonPressed(){
			bool isHandled = false;

			if (PopUpView.IsVisible)
			{
				PopUpView.IsVisible = false;
				PageDisableLayout.IsVisible = false;
				isHandled = true;
			}else if(CheckCustomerListExists())
			{
				isHandled = false;
			}else if(App.ExitApp != null)
			{
				App.ExitApp(this, EventArgs.Empty);
				isHandled = true;
			}

			return isHandled;
		}

		/// <summary>
		/// True only when there are at least two customers. For example, a stored list of one
		/// customer gives false, so the back button is hidden and back exits the app.
		/// </summary>
		private bool CheckCustomerListExists()
		{
			CustomerList customerList = GetCustomerList();

			if (customerList != null && customerList.customer != null && customerList.customer.Count > 1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns null when nothing is stored or the key is missing. Exceptions other than
		/// KeyNotFoundException, such as malformed JSON, are not caught here.
		/// </summary>
		public CustomerList GetCustomerList()
		{
			CustomerList customerList = null;

			try
			{
				UserDefaultsHandler userDefaultsHandler = new UserDefaultsHandler();

				string customerListStr = userDefaultsHandler.getCustomerList();
				if(customerListStr != null){
					customerList = JsonConvert.DeserializeObject<CustomerList>(customerListStr);
				}
			}
			catch (KeyNotFoundException)
			{
			}

			return customerList;
		}

		private void searchIfSearchTextExists()
		{
			string searchText = AssetSearchBar.Text;
			if (!String.IsNullOrEmpty(searchText))
			{
				// Builds a text change from empty to the current text, so the view model filters
				// as if the user had just typed it.
				TextChangedEventArgs e = new TextChangedEventArgs("", searchText);
				viewModel.OnSearchTextChanged(null, e);
			}
		}

		async void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null)
			{
                // The tap lock stops a double tap from pushing two event pages.
                if (this.AcquireAwaitTapLock()){
                    AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAssetListing, AnalyticsEventConstants.AnalyticsEventAction.Selection, AnalyticsEventConstants.EventLabelClick));
                    AssetListModel asset = (AssetListModel)e.SelectedItem;
                    FENNODEXStackPageTracker.getInstance().onPagePushed();
                    await Navigation.PushAsync(new AssetEventPage(asset));
                    // Clearing the selection lets the same row be selected again. It also raises
                    // ItemSelected with a null item, which the null check ignores.
                    AssetListView.SelectedItem = null;
                }
			}
		}
                
        /// <summary>
        /// Handler for App.OnResuming. The alert is shown on the main thread, and the flag is
        /// cleared once it is dismissed.
        /// </summary>
        public void ResetCycleCountInUI(object sender, bool shouldDisplayAlert)
        {
            if(shouldDisplayAlert && !isCycleCountAlertDisplayed){
                isCycleCountAlertDisplayed = true;
                Device.BeginInvokeOnMainThread(async () =>
		           {
                           await DisplayAlert(AppLanguageResources.AlertTitle, AppLanguageResources.AssetCountResetMessage, AppLanguageResources.okText);
                           isCycleCountAlertDisplayed = false;
                       });
            }
            

            // Runs right away without waiting for the alert, so the list refreshes even when no
            // alert is shown.
            viewModel.UpdateListSource();
        }
	}
}
