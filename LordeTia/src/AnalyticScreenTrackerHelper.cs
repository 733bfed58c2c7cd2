/*
 * Turns a page name into its analytics screen name. It returns null for unmapped names, and also
 * when a screen event succeeded less than SAME_SCREEN_EVENT_INTERVAL seconds ago.
 */
using System;
using System.Collections.Generic;

namespace LordeTia
{
	public class AnalyticScreenTrackerHelper
	{
		static readonly int SAME_SCREEN_EVENT_INTERVAL = 1;
		private static DateTime _lastSuccessfulScreenEventSentTime = DateTime.MinValue;


		public static string getActivePageEventToSend(string name){	
			Dictionary<string,string> screenNameMapper = AnalyticScreenConstants.GetAnalyticScreenNameMapper(); 
			string analyticScreenName = null;

			// The duplicate check runs first, so a throttled call skips the lookup: a success at
			// 10.0s followed by a call at 10.5s returns null and keeps the old timestamp.
			if (!isDuplicateScreenEvent() && screenNameMapper != null && screenNameMapper.ContainsKey (name) &&  screenNameMapper.TryGetValue (name, out analyticScreenName)) {
				_lastSuccessfulScreenEventSentTime =  DateTime.Now;
			}
			return analyticScreenName;
		}

		private static bool isDuplicateScreenEvent () {
			return _lastSuccessfulScreenEventSentTime.AddSeconds (SAME_SCREEN_EVENT_INTERVAL) > DateTime.Now;
		}
	}
}
