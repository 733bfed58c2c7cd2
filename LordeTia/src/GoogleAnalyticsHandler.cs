/*
 * Sends analytics to Google Analytics through the plugin's shared tracker, which initialize
 * configures from platform IDs fetched through the dependency service. initialize must run before
 * send or sendActiveScreenName, because both use the tracker it sets up.
 */
using System;
using Xamarin.Forms;

namespace LordeTia
{
    public class GoogleAnalyticsHandler : IAnalyticsHandler
    {
        public GoogleAnalyticsHandler()
        { }

        public void initialize()
        {
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.TrackingId = DependencyService.Get<IGAService>().GetTrackingID();
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppId = DependencyService.Get<IGAService>().GetAppID();
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppName = StringConstants.appName;
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppVersion = "1.0";
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AutoTrackNetworkConnectivity = true;
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.InitTracker();
        }

        public void send(AnalyticEvent analyticEvent)
        {
           
                // Int64.MinValue marks an event with no value. For example, a value of 5 goes out
                // with the event, while MinValue sends only category, action and label.
                if(analyticEvent.EventValue > Int64.MinValue)
                {
                    Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendEvent(analyticEvent.EventCategory, analyticEvent.EventAction, analyticEvent.EventLabel, analyticEvent.EventValue);
                }
                else
                {
                    Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendEvent(analyticEvent.EventCategory, analyticEvent.EventAction, analyticEvent.EventLabel);
                }
            
        }

        public void sendActiveScreenName(String screenName)
        {
            // Reports the screen name as a page view rather than as an event.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendView(screenName);
        }
    }
}
