// Stands in for Android.App.ProgressDialog: while one shows, its message (with the percentage
// when it is a determinate bar) is Android.StandIn.Screen.ProgressTitle (the newest one's, when
// several show). With buttons (a cancel) it is also listed in Screen.Dialogs so they can be
// pressed.
using Android.Content;
using Android.StandIn;

namespace Android.App
{
	public enum ProgressDialogStyle
	{
		Spinner = 0,
		Horizontal = 1
	}

	public class ProgressDialog : AlertDialog
	{
		ProgressDialogStyle style;
		int progress;

		public ProgressDialog(Context context) : base(context)
		{
		}

		public bool Indeterminate { get; set; }

		public int Progress
		{
			get { return progress; }
			set
			{
				progress = value;
				if (IsShowing)
					ShowNewestProgress();
			}
		}

		public void SetProgressStyle(ProgressDialogStyle style)
		{
			this.style = style;
		}

		string Text
		{
			get { return style == ProgressDialogStyle.Horizontal && !Indeterminate ? Message + " " + progress + "%" : Message; }
		}

		public void SetMessage(string message)
		{
			Message = message;
			if (IsShowing)
				ShowNewestProgress();
		}

		internal override bool ListedWithoutButtons
		{
			get { return false; }
		}

		public override void Show()
		{
			base.Show();
			ShowNewestProgress();
		}

		public override void Dismiss()
		{
			base.Dismiss();
			ShowNewestProgress();
		}

		static void ShowNewestProgress()
		{
			string title = null;
			foreach (var dialog in Showing)
				if (dialog is ProgressDialog)
					title = ((ProgressDialog)dialog).Text;
			Screen.ProgressTitle = title;
		}
	}
}
