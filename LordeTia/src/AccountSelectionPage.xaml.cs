/*
 * Shows the given customers and, when one is tapped, makes sure that customer's assets are
 * available before pushing AssetListPage. A tap first checks local state: if the stored selection
 * matches the tapped UID and the local database holds assets, the network fetch is skipped;
 * otherwise assets are fetched behind a progress dialog. A toolbar item toggles a logout menu
 * together with a full-page overlay, and tapping the overlay or the base page's logout-cancel
 * event hides both.
 */
using Newtonsoft.Json;
using Plugin.GoogleAnalytics;
using System;
using System.Collections.Generic;
using LordeTia.Language;
using Xamarin.Forms;

namespace LordeTia
{
    public partial class AccountSelectionPage : BaseContentPage
    {
        string errorMessage;

        public AccountSelectionPage(List<Customer> customerList)
        {

            InitializeComponent();
            customerListView.ItemsSource = customerList;
            customerListView.ItemTapped += OnItemTapped;
            initNavBar();
            InitPageDisableLayout();
            NavigationPage.SetBackButtonTitle(this, AppLanguageResources.BackBtnText);
        }

        public void initNavBar()
        {
            Title = AppLanguageResources.AccountSelectionTitle;
            // The action flips the menu and then sets the overlay to match it, so after each tap
            // both are shown or both are hidden.
            ToolbarItems.Add(new ToolbarItem(AppLanguageResources.logoutMenuLblText, UIConstants.LogoutIcon, () =>
            {
                LogoutMenu.IsVisible = !LogoutMenu.IsVisible;
                PageDisableLayout.IsVisible = LogoutMenu.IsVisible;
            }, 0, 0));
        }

        public void InitPageDisableLayout()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            // Tapping anywhere on the overlay closes it and the menu together.
            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                PageDisableLayout.IsVisible = false;
                LogoutMenu.IsVisible = false;
            };
            PageDisableLayout.GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps the handler attached only
            // while the page is visible, so it is not added twice when the page reappears.
            OnCancelInLogout += RemoveLogoutOnCancel;
            FENNODEXStackPageTracker.getInstance().onAppearingCalled(typeof(AccountSelectionPage).Name);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            OnCancelInLogout -= RemoveLogoutOnCancel;
            FENNODEXStackPageTracker.getInstance().onDisAppearingCalled();
        }

        private void RemoveLogoutOnCancel(Object sender, EventArgs e)
        {
            LogoutMenu.IsVisible = false;
            PageDisableLayout.IsVisible = false;
        }

        void OnItemTapped(Object sender, ItemTappedEventArgs e)
        {
            // The event is sent before the null check, so a tap with no item is still recorded.
            sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Selection, AnalyticsEventConstants.EventLabelClick);

            if (e.Item == null)
            {
                return;
            }

            var item = e.Item as Customer;

            DisplayAssetPage(item.uid);
        }

        public async void DisplayAssetPage(String customerUID)
        {
            // True means the tapped customer is already the stored selection and local assets
            // exist, so no network call is made.
            var isAssetsFetched = CheckForPreviousSelection(customerUID);
            TaskResponseModel assetResponse = null;
            if(!isAssetsFetched)
            {                
                var progressDialog = DependencyService.Get<IProgressDialog>();
                progressDialog.Init(AppLanguageResources.AssetRetrieval);
                progressDialog.Show();
                assetResponse = await FENNODEXController.getInstance().getAssetList(customerUID);
                // A null response leaves the flag false, which leads to the generic error text
                // below.
                isAssetsFetched = assetResponse != null ? assetResponse.isSuccessful : isAssetsFetched;
                progressDialog.Hide();
            }
            if (isAssetsFetched)
            {
                AppStateTrackerProxy.onAssetRetrievalSuccessful();
                FENNODEXStackPageTracker.getInstance().onPagePushed();
                await Navigation.PushAsync(new AssetListPage());
            }
            else
            {
                // Uses the server's message when there is one, and the generic text when the
                // response or its message is null.
                errorMessage = assetResponse != null && assetResponse.message != null ? assetResponse.message : AppLanguageResources.unknownErrorMessage;
                await DisplayAlert(AppLanguageResources.AlertTitle, errorMessage, AppLanguageResources.okText);
            }

        }

        /// <summary>
        /// Example: stored selection "A", tapped "A", database holds 3 assets gives true; tapped
        /// "B" gives false without querying the database.
        /// </summary>
        public Boolean CheckForPreviousSelection(String customerUID)
        {
            Boolean isValid = false;
            if (CheckIfCustomerExists(customerUID))
            {
                isValid = CheckIfAssetExists();
            }
            return isValid;
        }

        private Boolean CheckIfAssetExists()
        {
            List<Asset> assetList = null;

            Boolean isExists = false;
            try
            {
                // A DatabaseException is treated like an empty table, so the caller falls back to
                // fetching.
                assetList = new DBTansactionHandler().GetAssets();
                isExists = assetList != null && assetList.Count > 0;
            }
            catch (DatabaseException)
            {

            }

            return isExists;
        }


        private Boolean CheckIfCustomerExists(String customerUID)
        {
            String SelectedCustomerUID = null;
            Boolean customerExists = false;
            try
            {
                // getCustomerSelection throws KeyNotFoundException when nothing is stored, which
                // is caught below as no match; Equals compares ordinally and is case-sensitive.
                SelectedCustomerUID = new UserDefaultsHandler().getCustomerSelection();
                customerExists = SelectedCustomerUID != null && SelectedCustomerUID.Equals(customerUID);
            }
            catch (KeyNotFoundException)
            {

            }
            return customerExists;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true marks the back press as handled so the page is not popped; leaving
            // the app goes through App.ExitApp if a handler is set.
            App.ExitApp?.Invoke(this,EventArgs.Empty);
            return true;
        }

        private void sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction eventAction, string label)
        {
            AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryAccount, eventAction, label));
        }
    }

}
