// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts the
// Forms app. LoadApplication shows it (FormsHost), the activity's lifecycle sends the app Start,
// Sleep and Resume as Xamarin.Forms does, and the back key goes to the shown page first.
using Android.App;
using Android.StandIn;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : Activity
	{
		Application application;
		bool started;
		bool stopped;

		public static int TabLayoutResource { get; set; }

		public static int ToolbarResource { get; set; }

		protected void LoadApplication(Application application)
		{
			this.application = application;
			FormsHost.Load(application);
		}

		protected override void OnStart()
		{
			base.OnStart();
			if (application == null)
				return;
			// Start after the first OnCreate, Resume after a restart.
			if (!started)
			{
				started = true;
				application.SendStart();
			}
			else if (stopped)
			{
				stopped = false;
				application.SendResume();
			}
		}

		protected override void OnStop()
		{
			base.OnStop();
			if (application == null)
				return;
			stopped = true;
			application.SendSleep();
		}

		public override void OnBackPressed()
		{
			Page page = application?.MainPage;
			if (page != null && page.SendBackButtonPressed())
				return;
			base.OnBackPressed();
		}
	}
}
