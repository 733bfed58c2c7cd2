using System;
using Xamarin.Forms;
using LordeTia.Language;

namespace LordeTia
{
    /// <summary>
    /// The logout menu shown from the toolbar of AccountSelectionPage and AssetListPage. Its page
    /// shows and hides it; Cancel tells the page through OnCancelInLogout.
    /// </summary>
    public class MenuPopup : ContentView
    {
        public MenuPopup()
        {
            HorizontalOptions = LayoutOptions.End;
            VerticalOptions = LayoutOptions.Start;

            var logoutButton = new Button
            {
                Text = AppLanguageResources.logoutMenuLblText,
                TextColor = Color.FromHex(UIConstants.btnColor),
                BackgroundColor = Color.FromHex(UIConstants.WhiteColor),
            };
            logoutButton.Clicked += OnLogoutClicked;

            Content = new StackLayout
            {
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex(UIConstants.layoutBgGreyColor),
                Children = { logoutButton }
            };
        }

        async void OnLogoutClicked(object sender, EventArgs e)
        {
            BaseContentPage page = GetParentPage();
            bool isLogout = await page.DisplayAlert(AppLanguageResources.AlertTitle, AppLanguageResources.LogoutMessage, AppLanguageResources.logoutMenuLblText, AppLanguageResources.CancelText);
            if (isLogout)
            {
                AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryLogout, AnalyticsEventConstants.AnalyticsEventAction.Logout, AnalyticsEventConstants.EventLabelLogout));
                Logout();
            }
            else
            {
                AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryLogout, AnalyticsEventConstants.AnalyticsEventAction.Logout, AnalyticsEventConstants.EventLabelCancelled));
                page.OnCancelInLogout?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the user, the customers and their selection, the asset states, the assets and
        /// the product families. Cached events stay, to be sent later. The remember-me details
        /// stay too, so the sign-in page can fill them in.
        /// </summary>
        void Logout()
        {
            DBTansactionHandler transactionHandler = new DBTansactionHandler();
            transactionHandler.ClearTable<UserDetail>();
            transactionHandler.DeleteDatabase();

            UserDefaultsHandler userDefaultsHandler = new UserDefaultsHandler();
            userDefaultsHandler.RemoveCustomerDetails();
            userDefaultsHandler.RemoveAssetStateDetails();

            AppStateTrackerProxy.ResetState();
            FENNODEXStackPageTracker.getInstance().popToRoot();
            App.ApplicationInstance.setMainNavigationPage(new LoginPage());
        }

        BaseContentPage GetParentPage()
        {
            Element element = Parent;
            while (!(element is BaseContentPage))
            {
                element = element.Parent;
            }
            return (BaseContentPage)element;
        }
    }
}
