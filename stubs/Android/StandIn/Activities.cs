// Stands in for Android's activity manager: launches the app's MainLauncher activity, keeps the
// back stack, and drives each activity's lifecycle as Android does (StartActivity and Finish take
// effect on the main queue; NoHistory activities go once left). The launcher's back, pause and
// resume commands come here.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;

namespace Android.StandIn
{
	public static class Activities
	{
		static readonly List<Activity> stack = new List<Activity>();
		static bool allFinished;

		// the top running activity, null when none
		public static Activity Current
		{
			get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
		}

		// true once the last activity finished
		public static bool AllFinished
		{
			get { return allFinished; }
		}

		// Runs on the calling (main) thread: the saved device first, then the activity whose
		// [Activity] says MainLauncher = true.
		public static void Launch(Assembly app)
		{
			Device.Load();
			foreach (var type in app.GetTypes())
			{
				var attribute = type.GetCustomAttribute<ActivityAttribute>();
				if (attribute != null && attribute.MainLauncher && typeof(Activity).IsAssignableFrom(type))
				{
					Open(type);
					return;
				}
			}
			throw new InvalidOperationException(app.GetName().Name + " has no activity with MainLauncher = true");
		}

		internal static void Start(Type type)
		{
			MainLooper.Post(() => Open(type));
		}

		// The one on top pauses, the new one comes up, then the old one stops (and goes, with
		// NoHistory).
		static void Open(Type type)
		{
			var previous = Current;
			if (previous != null && previous.Resumed)
				previous.PerformPause();
			var next = (Activity)Activator.CreateInstance(type);
			stack.Add(next);
			next.PerformCreate(null);
			next.PerformStart();
			next.PerformResume();
			if (previous == null)
				return;
			if (previous.Started)
				previous.PerformStop();
			var attribute = previous.GetType().GetCustomAttribute<ActivityAttribute>();
			if (attribute != null && attribute.NoHistory)
				Destroy(previous);
		}

		internal static void Finish(Activity activity)
		{
			MainLooper.Post(() =>
			{
				if (!stack.Contains(activity))
					return;
				bool wasShown = activity == Current && activity.Resumed;
				if (activity.Resumed)
					activity.PerformPause();
				stack.Remove(activity);
				if (wasShown && Current != null)
					Bring(Current);
				if (activity.Started)
					activity.PerformStop();
				Destroy(activity);
			});
		}

		// Its dialogs close and its receivers go with it.
		static void Destroy(Activity activity)
		{
			stack.Remove(activity);
			foreach (var dialog in AlertDialog.Showing.ToArray())
				if (dialog.Owner == activity)
					dialog.Dismiss();
			Device.UnregisterAll(activity);
			activity.PerformDestroy();
			if (stack.Count == 0)
				allFinished = true;
		}

		static void Bring(Activity activity)
		{
			if (!activity.Started)
				activity.PerformRestart();
			if (!activity.Resumed)
				activity.PerformResume();
		}

		// The hardware back key: an open dialog gets it first (an Android dialog closes when
		// cancelable; a Forms alert answers with its cancel button, its last); else the activity.
		public static void Back()
		{
			if (Screen.Dialogs.Count > 0)
			{
				var top = Screen.Dialogs[Screen.Dialogs.Count - 1];
				if (top.Kind == "ALERT")
				{
					top.Press(top.Buttons[top.Buttons.Count - 1]);
					return;
				}
			}
			if (AlertDialog.Showing.Count > 0)
			{
				AlertDialog.Showing[AlertDialog.Showing.Count - 1].Cancel();
				return;
			}
			if (Current != null)
				Current.OnBackPressed();
		}

		// The app goes to the background.
		public static void Pause()
		{
			var activity = Current;
			if (activity == null)
				return;
			if (activity.Resumed)
				activity.PerformPause();
			if (activity.Started)
				activity.PerformStop();
		}

		// The app comes back to the foreground.
		public static void Resume()
		{
			if (Current != null)
				Bring(Current);
		}
	}
}
