// Stands in for Android.App.Activity: a screen with Android's lifecycle, which Android.StandIn
// .Activities drives on the main queue (create, start, resume, pause, stop, destroy).
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.App
{
	public class Activity : Context
	{
		bool finishing;
		internal bool Started;
		internal bool Resumed;

		public Application Application
		{
			get { return Android.App.Application.Instance; }
		}

		public bool IsFinishing
		{
			get { return finishing; }
		}

		// The activity goes on the main queue: paused, stopped, destroyed, and the one below it
		// comes back.
		public void Finish()
		{
			if (finishing)
				return;
			finishing = true;
			Activities.Finish(this);
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		// At once on the main thread, else posted to it.
		public void RunOnUiThread(Action action)
		{
			if (MainLooper.IsMainThread)
				action();
			else
				MainLooper.Post(action);
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnRestart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPostResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		internal void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
		}

		internal void PerformStart()
		{
			Started = true;
			OnStart();
		}

		internal void PerformRestart()
		{
			OnRestart();
			PerformStart();
		}

		internal void PerformResume()
		{
			Resumed = true;
			OnResume();
			OnPostResume();
		}

		internal void PerformPause()
		{
			Resumed = false;
			OnPause();
		}

		internal void PerformStop()
		{
			Started = false;
			OnStop();
		}

		internal void PerformDestroy()
		{
			OnDestroy();
		}
	}
}
