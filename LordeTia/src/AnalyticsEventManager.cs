/*
 * Keeps one shared manager that turns raised analytics events and page appearances into calls on a
 * single analytics handler. The first getInstance call builds it. The constructor subscribes to
 * the static event and the page tracker, then initializes the handler; later calls return that
 * same instance.
 */
using System;
namespace LordeTia
{
    public class AnalyticsEventManager
    {
        private IAnalyticsHandler analyticsHandler;
        private static AnalyticsEventManager eventManager;

        public static EventHandler<AnalyticEventArgs> AnalyticTrackedEvent {get;set;}

        private AnalyticsEventManager(IAnalyticsHandler analyticsHandler)
        {
            this.analyticsHandler = analyticsHandler;

            AnalyticTrackedEvent += new EventHandler<AnalyticEventArgs>(onAnalyticEventHandler);

            XamarinFormsStackPageTracker.onPageAppeared += OnPageAppearedHandler;

            analyticsHandler.initialize();
        }

        public static AnalyticsEventManager getInstance(IAnalyticsHandler analyticsHandler)
        {
            // A handler passed after the first call is ignored, because the cached instance is
            // returned.
            return eventManager ?? (eventManager = new AnalyticsEventManager(analyticsHandler));
        }

        public void onAnalyticEventHandler(object sender, AnalyticEventArgs args)
        {
            if (args != null)
            {
                analyticsHandler.send(AnalyticEvent.BuildAnalyticEvent(args.category, args.eventAction, args.label));
            }
        }

        private void OnPageAppearedHandler(object sender, String name)
        {
            String screenName = AnalyticScreenTrackerHelper.getActivePageEventToSend(name);
            // A null result from the helper means this page is not reported.
            if (screenName != null)
            {
                analyticsHandler.sendActiveScreenName(screenName);
            }
        }

    }
}
