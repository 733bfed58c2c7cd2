/*
 * Android entry activity for the Xamarin.Forms app: it prepares the layouts, crash and metrics
 * reporting, an alarm and a date/time change receiver, then loads the shared LordeTia.App. If no
 * location provider is available, it first shows a prompt that leads to the system location
 * settings. It turns the shared App's static ExitApp event into an exit confirmation dialog, and
 * it forwards resume and pause to App's onResume and onPaused delegates. The receiver and the
 * event handler attached in OnCreate are detached in OnDestroy.
 */
using System;
using System.IO;

using Android.Runtime;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Net;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Provider;
using System.Runtime;
using HockeyApp.Android;
using HockeyApp.Android.Metrics;



namespace LordeTia.Droid
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled, so rotating does not recreate
    /// the activity, and the screen stays in portrait.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/icon", Theme = "@style/MyTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Holds the dialog most recently built by ExitApplication, so that its OK handler can
        /// dismiss it.
        /// </summary>
        AlertDialog ExitDialog;
        DateTimeChangeReceiver dateTimeChangeReceiver;

        /// <summary>
        /// These are lookup keys passed to LanguageTranslatorHelper, not display text.
        /// </summary>
        string AlertTitleKey = "AlertTitle";
        string LocationEnableMessageKey = "LocationEnableMessage";
        string GotoSettingBtnTextKey = "GotoSettingBtnText";
        string CancelTextKey = "CancelText";
        string ExitAppMessageKey = "ExitAppMessage";
        string okTextKey = "okText";

        protected override void OnCreate(Bundle bundle)
        {
            // Both layout resources are assigned ahead of base.OnCreate, so the tab bar and
            // toolbar layouts are set before the activity builds its Forms layout.
            TabLayoutResource = Resource.Layout.Tabbar;

            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            // Forms.Init must run before Forms.Context is used in the settings handler and before
            // LoadApplication.
            Forms.Init(this, bundle);
           
            // Register for Crash Notification
            CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID");

            // Register for Analytic collect
            MetricsManager.Register(Application, "YOUR_HOCKEYAPP_APP_ID");

            AlarmModule.SetAlarm();

            var filter = new IntentFilter();
            filter.AddAction(Intent.ActionDateChanged);
            filter.AddAction(Intent.ActionTimeChanged);
            // The receiver is registered on every OnCreate and unregistered in OnDestroy.
            this.RegisterReceiver(dateTimeChangeReceiver = new DateTimeChangeReceiver(), filter);

            // The dialog is not cancelable, so it closes only through one of its two buttons, and
            // each button logs its choice.
            if (!LocationHandler.getInstance().CheckIfProviderIsAvailable())
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(AlertTitleKey));
                builder.SetMessage(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(LocationEnableMessageKey));
                builder.SetCancelable(false);

                builder.SetPositiveButton(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(GotoSettingBtnTextKey), (sender, e) =>
                {
                    sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Settings, AnalyticsEventConstants.EventLabelAgreed);

                    // Opens the system location source settings screen.
                    Forms.Context.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));

                });

                builder.SetNegativeButton(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(CancelTextKey), (sender, e) =>
                {
                    sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Settings, AnalyticsEventConstants.EventLabelCancelled);
                });

                // Show is posted through RunOnUiThread.
                RunOnUiThread(() =>
                {
                    builder.Show();
                });
            }

            // The handler is attached before LoadApplication, so the shared app can raise ExitApp
            // from its first page on.
            App.ExitApp += ExitApplication;

            LoadApplication(new LordeTia.App());
        }

        /// <summary>
        /// Every event sent from here uses the location category, and only the action and the label
        /// vary.
        /// </summary>
        private void sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction eventAction, string label)
        {
            AnalyticsEventManager.AnalyticTrackedEvent(this, new AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryLocation, eventAction, label));
        }

        protected override void OnDestroy()
        {
            // Released here, so a recreated activity neither doubles them nor keeps this one alive.
            UnregisterReceiver(dateTimeChangeReceiver);
            App.ExitApp -= ExitApplication;
            base.OnDestroy();
        }

        protected override void OnResume()
        {
            // Each delegate is null-checked because nothing may be subscribed, and each one is
            // invoked before the base call.
            if (App.onResume != null)
                App.onResume(this, EventArgs.Empty);

            base.OnResume();
        }

        protected override void OnPause()
        {
            if (App.onPaused != null)
                App.onPaused(this, EventArgs.Empty);

            base.OnPause();
        }

        /// <summary>
        /// Builds a new dialog on each call and replaces ExitDialog. Cancel and touching outside
        /// only close the dialog, while OK dismisses it and finishes the activity.
        /// </summary>
        public void ExitApplication(object sender, EventArgs e)
        {
            var builder = new Android.App.AlertDialog.Builder(this); // Activity context is used to create Alert dialog
            builder.SetTitle(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(AlertTitleKey));// Set title
            builder.SetMessage(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(ExitAppMessageKey)); // Set message
            builder.SetCancelable(true); // Set it to false if do not want to cancel alert dialog by touching outside the dialog.
            builder.SetNegativeButton(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(CancelTextKey), (sender1, e1) => { });
            builder.SetPositiveButton(LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale(okTextKey), (sender2, e2) =>
            {
                ExitDialog.Dismiss();
                this.Finish();
            });
            ExitDialog = builder.Create();
          
            // No dialog is shown once the activity is already finishing.
            if (!this.IsFinishing)
                ExitDialog.Show();
        }
    }
}
