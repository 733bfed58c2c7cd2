// Stands in for Android.Content.Intent and IntentFilter: an action, or the class it is meant for;
// a filter's actions.
using System;
using System.Collections.Generic;

namespace Android.Content
{
	public class Intent : Java.Lang.Object
	{
		public const string ActionDateChanged = "android.intent.action.DATE_CHANGED";
		public const string ActionTimeChanged = "android.intent.action.TIME_SET";

		readonly string action;
		internal readonly Type Component;

		public Intent(string action)
		{
			this.action = action;
		}

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public string Action
		{
			get { return action; }
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> actions = new List<string>();

		public void AddAction(string action)
		{
			actions.Add(action);
		}

		internal bool HasAction(string action)
		{
			return actions.Contains(action);
		}
	}
}
