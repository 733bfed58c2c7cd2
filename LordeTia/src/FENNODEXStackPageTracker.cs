/*
 * A single shared page tracker, created on the first getInstance call. Its constructor routes the
 * App's foreground and resume events to onResumeCalled, and its background and pause events to
 * onPausedCalled.
 */
namespace LordeTia
{
	public class FENNODEXStackPageTracker : XamarinFormsStackPageTracker
	{
		static FENNODEXStackPageTracker _appPageTracker;

		private FENNODEXStackPageTracker ()
		{
			App.onAppEnteredForeground  += (sender, e)  => {
				this.onResumeCalled();
			};

			App.onAppEnteredBackground  += (sender, e) => {
				this.onPausedCalled();
			};

			App.onPaused += (sender, e) => {this.onPausedCalled(); };
			App.onResume += (sender, e) => { this.onResumeCalled();};
		}

		public static FENNODEXStackPageTracker getInstance()
		{
			return _appPageTracker ?? (_appPageTracker = new FENNODEXStackPageTracker());
		}
	}
}
