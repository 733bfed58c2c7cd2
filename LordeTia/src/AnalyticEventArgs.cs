/*
 * Carries one analytics event's category, action and label from the code that raises the analytics
 * event to the manager that forwards it.
 */
using System;
namespace LordeTia
{
    public class AnalyticEventArgs : EventArgs
    {
        public AnalyticsEventConstants.AnalyticsEventAction eventAction;
        public AnalyticsEventConstants.AnalyticsEventCategory category;
        public String label;

        /// <summary>
        /// The parameter order is category first, then action.
        /// </summary>
        public AnalyticEventArgs(AnalyticsEventConstants.AnalyticsEventCategory category, AnalyticsEventConstants.AnalyticsEventAction eventAction, String label)
        {
            this.eventAction = eventAction;
            this.category = category;
            this.label = label;
        }

    }
}
