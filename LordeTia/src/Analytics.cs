/*
 * Turns an enum category, an enum action and a free-text label into the strings of one analytics
 * event. AnalyticsEventConstants keeps the display strings and two int-keyed dictionaries.
 * BuildAnalyticEvent casts each enum to int, looks that key up and stores the string it finds.
 * Enum member order and dictionary insertion order must therefore stay in step. EventValue starts
 * as an unset sentinel and becomes 1 only for Confirm or Success labels.
 */
using System;
using System.Collections.Generic;

namespace LordeTia
{
    public class AnalyticsEventConstants
    {
        /// <summary>
        /// Category strings are private except Location, so other code reaches them only through
        /// the category mapping, keyed by enum value.
        /// </summary>
        private static readonly String EventCategoryLogin = "Login";
        private static readonly String EventCategoryAccount = "Account";
        private static readonly String EventCategoryAsset = "Asset Listing";
        /// <summary>
        /// Despite its field name, this holds "Asset Detail" and is the string behind enum member
        /// EventCategoryAssetDetail, key 3.
        /// </summary>
        private static readonly String EventCategoryEvent = "Asset Detail";
        private static readonly String EventCategoryLogout = "Logout";
        public static readonly String EventCategoryLocation = "Location";

        /// <summary>
        /// Action strings are private except EventActionSetting as well, and reach events only
        /// through the action mapping.
        /// </summary>
        private static readonly String EventActionLanguage = "Language";
        private static readonly String EventActionRemember = "Remember";
        private static readonly String EventActionForgot = "Forgot";
        private static readonly String EventActionSignIn = "Sign In";
        private static readonly String EventActionSelection = "Selection";
        private static readonly String EventActionSearch = "Search";
        private static readonly String EventActionFilter = "Filter";
        private static readonly String EventActionLoadTruck = "Load Truck";
        private static readonly String EventActionDump = "Dump";
        private static readonly String EventActionLoad = "Load";
        private static readonly String EventActionLogout = "Logout";
        public static readonly String EventActionSetting = "Settings";


        // Common
        public static readonly String EventLabelClick = "Click";
        // Event Label
        public static readonly String EventLabelSuccess = "Success";
        public static readonly String EventLabelConfirm = "Confirm";
        public static readonly String EventLabelUndo = "Undo";
        public static readonly String EventLabelAgreed = "Agreed";
        public static readonly String EventLabelCancelled = "Cancelled";
        public static readonly String EventLabelLoad = "Load";
        public static readonly String EventLabelDump = "Dump";
        public static readonly String EventLabelSearch = "Search";
        public static readonly String EventLabelLogout = "Logout ";


        /// <summary>
        /// Member order must match the insertion order in getAnalyticsEventCategoryMapping, because
        /// the enum's int value is the lookup key.
        /// </summary>
        public enum AnalyticsEventCategory
        {
            /// <summary>
            /// Default numbering starts at 0 and rises by one. A member inserted in the middle
            /// would shift every later value and send the wrong category string.
            /// </summary>
            EventCategoryLogin,
            EventCategoryAccount,
            EventCategoryAssetListing,
            EventCategoryAssetDetail,
            EventCategoryLogout,
            EventCategoryLocation,

        }

        /// <summary>
        /// Member order must match the insertion order in getAnalyticsEventActionMapping; for
        /// example Settings is 11 and maps to "Settings".
        /// </summary>
        public enum AnalyticsEventAction
        {
            /// <summary>
            /// Language is 0. For example, Search is 5 and reads key 5, which the sixth Add fills
            /// with "Search".
            /// </summary>
            Language,
            Remember,
            Forgot,
            SignIn,
            Selection,
            Search,
            Filter,
            LoadTruck,
            Dump,
            Load,
            Logout,
            Settings

        }

        /// <summary>
        /// Null until the first getAnalyticsEventActionMapping call. That call builds one instance,
        /// and every later caller gets the same one back, so edits made through the returned
        /// dictionary affect all later events.
        /// </summary>
        private static Dictionary<int, String> AnalyticsEventActionMapping = null;
        /// <summary>
        /// Built lazily on first use with keys 0 to 11 in enum order.
        /// </summary>
        public static Dictionary<int, String> getAnalyticsEventActionMapping()
        {
            if(AnalyticsEventActionMapping == null)
            {
                // The first Add uses key 0, and the pre-increment before each later Add gives keys
                // 1, 2 and onward with no gaps. Dictionary.Add throws on a duplicate key, and this
                // sequence never repeats one.
                int currentIndex = 0;
                AnalyticsEventActionMapping = new Dictionary<int, string>();
                AnalyticsEventActionMapping.Add(currentIndex, EventActionLanguage);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionRemember);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionForgot);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionSignIn);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionSelection);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionSearch);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionFilter);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionLoadTruck);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionDump);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionLoad);
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionLogout);
                // As the twelfth Add this gets key 11, the int value of
                // AnalyticsEventAction.Settings.
                AnalyticsEventActionMapping.Add(++currentIndex, EventActionSetting);

            }
            return AnalyticsEventActionMapping;
        }

        /// <summary>
        /// Follows the same lazy, build-once pattern as the action mapping, and is shared by every
        /// caller in the same way.
        /// </summary>
        private static Dictionary<int, String> AnalyticsEventCategoryMapping = null;
        /// <summary>
        /// Built lazily on first use with keys 0 to 5; for example EventCategoryAssetDetail is 3
        /// and maps to "Asset Detail".
        /// </summary>
        public static Dictionary<int, String> getAnalyticsEventCategoryMapping()
        {
            if(AnalyticsEventCategoryMapping == null)
            {
                // Keys run Login 0, Account 1, Asset Listing 2, Asset Detail 3, Logout 4 and
                // Location 5, matching the category enum order.
                int currentIndex = 0;
                AnalyticsEventCategoryMapping = new Dictionary<int, String>();
                AnalyticsEventCategoryMapping.Add(currentIndex, EventCategoryLogin);
                AnalyticsEventCategoryMapping.Add(++currentIndex, EventCategoryAccount);
                AnalyticsEventCategoryMapping.Add(++currentIndex, EventCategoryAsset);
                AnalyticsEventCategoryMapping.Add(++currentIndex, EventCategoryEvent);
                AnalyticsEventCategoryMapping.Add(++currentIndex, EventCategoryLogout);
                AnalyticsEventCategoryMapping.Add(++currentIndex, EventCategoryLocation);
            }
            return AnalyticsEventCategoryMapping;
        }


    }

    // mapped to Event Value in GoogleAnalytics
    public class AnalyticEvent
    {
        /// <summary>
        /// Category and action hold the mapped display strings, not enum names. Either one is null
        /// when its enum value has no key.
        /// </summary>
        public String EventCategory { get; set; }
        public String EventAction { get; set; }
        public String EventLabel { get; set; }

        /// <summary>
        /// Int64.MinValue means no value is sent; the send code checks for this sentinel.
        /// </summary>
        long _eventValue = Int64.MinValue;
        /// <summary>
        /// Stays at Int64.MinValue unless something sets it. The setter stores any long, so setting
        /// MinValue again means unset.
        /// </summary>
        public long EventValue
        {
            get{
                return _eventValue;
            }
            set{
                _eventValue = value;
            }
        }

        /// <summary>
        /// With no access modifier this constructor is private, so instances come only from
        /// BuildAnalyticEvent.
        /// </summary>
        AnalyticEvent()
        {

        }

        public static AnalyticEvent BuildAnalyticEvent(AnalyticsEventConstants.AnalyticsEventCategory category, AnalyticsEventConstants.AnalyticsEventAction action, String label)
        {
            AnalyticEvent analyticEvent = new AnalyticEvent();

            String categoryMappedValue = null;
            // An unmapped category leaves EventCategory null instead of throwing.
            AnalyticsEventConstants.getAnalyticsEventCategoryMapping().TryGetValue((int)category, out categoryMappedValue);
            analyticEvent.EventCategory = categoryMappedValue;

            String actionMappedValue = null;
            // Same lookup as for the category. TryGetValue sets the out value to null on a miss,
            // so EventAction is null for an unmapped action.
            AnalyticsEventConstants.getAnalyticsEventActionMapping().TryGetValue((int)action , out actionMappedValue);
            analyticEvent.EventAction = actionMappedValue;
            analyticEvent.EventLabel = label;

            // The label must not be null here. Confirm and Success events carry a value of 1, so
            // they can be counted as completions.
            if(analyticEvent.EventLabel.Equals(AnalyticsEventConstants.EventLabelConfirm)  ||  analyticEvent.EventLabel.Equals(AnalyticsEventConstants.EventLabelSuccess))
            {
                // string.Equals is ordinal and case-sensitive here. For example, "Success" gets
                // value 1, while "success" or "Click" keep MinValue, and the sender then leaves
                // the value out.
                analyticEvent.EventValue = 1;
            }

            // The event is returned without being sent. Passing it to an IAnalyticsHandler send
            // call is up to the caller.
            return analyticEvent;
        }
    }
}
