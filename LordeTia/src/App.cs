/*
 * Starts the application: it applies the saved or default UI language, creates the shared API
 * manager and the controller, sync, analytics and page-tracker singletons, then picks the first
 * page. Onboarding is shown until it is complete, resuming at the saved step; after that a styled
 * navigation page wraps whatever page the state tracker chooses. Lifecycle callbacks re-raise
 * sleep and resume through static events, and start-up may raise OnResuming when a date mismatch
 * is found.
 */
using System;
using Xamarin.Forms;
using LordeTia.RestService;
using System.Globalization;
using LordeTia.Language;
using System.Collections.Generic;

namespace LordeTia
{
    public partial class App : Application
    {
        /// <summary>
        /// Static events and fields are shared app-wide, so any page can subscribe or reach the
        /// single App instance and API manager without holding a reference.
        /// </summary>
        public static EventHandler ExitApp;
        public static EventHandler<bool> OnResuming;
        public static VSSAPIManager fennodexAPIManager;
        public static App ApplicationInstance { get; private set; }
        public static EventHandler onAppEnteredForeground { get; set; }
        public static EventHandler onAppEnteredBackground { get; set; }
        public static EventHandler onPaused;
        public static EventHandler onResume;

        public App()
        {
            // Runs before InitializeComponent, so anything read from AppLanguageResources during
            // component setup already uses the chosen culture.
            SetAppLanguage();

            InitializeComponent();
            ApplicationInstance = this;
            fennodexAPIManager = new VSSAPIManager(new FENNODEXOperatorRestService());

            FENNODEXController.getInstance();
            FENNODEXSyncManager.getInstance();
            AnalyticsEventManager.getInstance(new GoogleAnalyticsHandler());
            FENNODEXStackPageTracker.getInstance();
            this.ShowDefaultPage();
           
        }

        private void SetAppLanguage()
        {
            // Falls back to the default code when no language has been stored, because
            // GetLanguageCodeString throws KeyNotFoundException in that case.
            String langCode = StringConstants.DefaultLangCode;
            try
            {
                langCode = new UserDefaultsHandler().GetLanguageCodeString();
            }catch(KeyNotFoundException)
            {
                //Do nothing. User probably installed app for the first time
                //and is yet to set the language
            }
            CultureInfo ci = new CultureInfo(langCode);

            AppLanguageResources.Culture = ci;
            // Sets both the resource culture and the platform locale, so resource lookups and the
            // native side use the same language.
            DependencyService.Get<ILocalize>().SetLocale(ci);
        }

        public void ShowDefaultPage()
        {
			int onBoardingState = 0;
            UserDefaultsHandler prefs = new UserDefaultsHandler();
            if (!prefs.IsOnBoardingComplete())
            {
				// A negative stored step is clamped to 0, so a state of -1 restarts onboarding at
				// its first step.
				onBoardingState = prefs.getOnBoardingState();
                if (onBoardingState<0)
                {
                    onBoardingState = 0;
                }
                MainPage = new OnBoardingPage(onBoardingState);
            }
            else
                setMainNavigationPage( AppStateTrackerProxy.getDisplayPage());
        }

        public void setMainNavigationPage(Page page)
        {
            // Every post-onboarding root page goes through here, so all navigation stacks share
            // the same bar colours.
            MainPage = new CustomNavigationPage(page)
            {
                BarBackgroundColor = Color.FromHex(UIConstants.NavBarGreen),
                BarTextColor = Color.FromHex(UIConstants.NavTextColor)
            };
        }

        protected override void OnStart()
        {

            // The date check needs the database, so it is skipped until the database has been
            // initialised.
            if (DBHandler.isDBIntialized())
            {
                CheckDateMismatch();
            }
        }

        protected override void OnSleep()
        {
            onAppEnteredBackground?.Invoke(this, EventArgs.Empty);


        }

        protected override void OnResume()
        {
            onAppEnteredForeground?.Invoke(this, EventArgs.Empty);
        }

        void CheckDateMismatch()
        {
            // Raises OnResuming with false only when a mismatch exists and at least one handler is
            // attached.
            if (DateUtility.IsDateMismatch() && OnResuming != null)
                OnResuming(this, false);
        }

    }
}
