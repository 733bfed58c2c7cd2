// The start (stands in for Android running the installed app): launches the Android head's
// MainLauncher activity on the stand-in, keeps the main-thread queue running, reads a person's
// commands from standard input and prints the screen after each one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.StandIn;
using Xamarin.Forms;

namespace Launcher
{
	static class Program
	{
		static readonly BlockingCollection<string> input = new BlockingCollection<string>();

		static int Main()
		{
			Console.OutputEncoding = new UTF8Encoding(false);
			HttpWatch.Start();
			MainLooper.Install();

			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					input.Add(line);
				input.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			Run(() => Activities.Launch(typeof(LordeTia.Droid.MainActivity).Assembly));
			Settle();
			ScreenView.Print();

			while (!Activities.AllFinished)
			{
				string line = NextLine();
				if (line == null)
					break;
				line = line.Trim();
				if (line.Length == 0)
					continue;
				Screen.Print("> " + line);
				if (line == "quit")
					break;
				string error = null;
				Run(() => error = Execute(line));
				if (error != null)
				{
					Screen.Print("?? " + error);
					continue;
				}
				Settle();
				if (Activities.AllFinished)
					break;
				ScreenView.Print();
			}
			if (Activities.AllFinished)
				Screen.Print("-- the app has finished");
			Console.Out.Flush();
			// The app's own background threads do not keep the phone on.
			Environment.Exit(0);
			return 0;
		}

		// The phone stays on while it waits for the next command: the main queue keeps running.
		static string NextLine()
		{
			string line;
			while (!input.TryTake(out line, 20))
			{
				if (input.IsCompleted)
					return null;
				// A phone runs its queue without a break; here it runs in 20 ms slices between
				// polls for input, so an item that falls due between slices waits for the next
				// one.
				Run(() => MainLooper.RunFor(TimeSpan.FromMilliseconds(20)));
				if (Activities.AllFinished)
					return null;
			}
			return line;
		}

		// An exception that escapes the app's code on the main thread ends the app, as on a phone.
		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Screen.Print("!! CRASH " + e.GetType().FullName + ": " + e.Message);
				Console.Error.WriteLine(e);
				Console.Error.Flush();
				Environment.Exit(1);
			}
		}

		// Runs the queue until it is idle and no progress dialog or server call is under way (at most
		// 35 s, past the app's 30 s HTTP time-out), and nothing more has run for a moment.
		static void Settle()
		{
			var clock = Stopwatch.StartNew();
			Run(MainLooper.RunUntilIdle);
			long count = MainLooper.RunCount;
			TimeSpan quietSince = clock.Elapsed;
			while (clock.Elapsed < TimeSpan.FromSeconds(35) && !Activities.AllFinished)
			{
				bool busy = Screen.ProgressTitle != null || HttpWatch.InFlight > 0;
				if (!busy && clock.Elapsed - quietSince >= TimeSpan.FromMilliseconds(250))
					break;
				Run(() => MainLooper.RunFor(TimeSpan.FromMilliseconds(20)));
				if (MainLooper.RunCount != count)
				{
					count = MainLooper.RunCount;
					quietSince = clock.Elapsed;
				}
			}
		}

		// Does what the command says; returns an error for an unknown command or a bad number.
		static string Execute(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words[0];
			// A dialog is modal: the page behind it takes no touch.
			if (Screen.Dialogs.Count > 0 && (command == "tap" || command == "hold" || command == "type" || command == "pick" || command == "swipe"))
				return "a dialog is open: answer it or go back";
			switch (command)
			{
				case "tap":
					if (words.Length != 2)
						return "usage: tap N | tap tN";
					return Tap(words[1]);
				case "hold":
				{
					if (words.Length != 3)
						return "usage: hold N SECONDS";
					if (!Seconds(words[2], out TimeSpan time))
						return "bad number: " + words[2];
					ShownView shown = Find(words[1], out string error);
					if (shown == null)
						return error;
					if (!(shown.View is Button button))
						return "[" + words[1] + "] is not a button";
					if (!button.IsEnabled)
						return null;
					button.SendPressed();
					MainLooper.RunFor(time);
					button.SendReleased();
					button.SendClicked();
					return null;
				}
				case "type":
				{
					if (words.Length < 2)
						return "usage: type N TEXT";
					ShownView shown = Find(words[1], out string error);
					if (shown == null)
						return error;
					string text = Rest(line, 2);
					// Typing on a phone changes the text a key at a time, raising TextChanged for
					// each; here the whole typed text replaces the old one in a single change.
					switch (shown.View)
					{
						case Entry entry:
							entry.Text = text;
							return null;
						case SearchBar search:
							search.Text = text;
							return null;
						case Editor editor:
							editor.Text = text;
							return null;
						default:
							return "[" + words[1] + "] takes no typing";
					}
				}
				case "pick":
				{
					if (words.Length != 3)
						return "usage: pick N I";
					ShownView shown = Find(words[1], out string error);
					if (shown == null)
						return error;
					if (!(shown.View is ListView list))
						return "[" + words[1] + "] is not a list";
					List<Cell> cells = ScreenView.Cells(list);
					if (!int.TryParse(words[2], NumberStyles.None, CultureInfo.InvariantCulture, out int row) || row >= cells.Count)
						return "bad number: " + words[2];
					list.NotifyRowTapped(row, cells[row]);
					return null;
				}
				case "swipe":
				{
					SwipeDirection direction;
					if (words.Length == 2 && words[1] == "left")
						direction = SwipeDirection.Left;
					else if (words.Length == 2 && words[1] == "right")
						direction = SwipeDirection.Right;
					else
						return "usage: swipe left|right";
					// A finger swipes only the view under it; here every visible view with a swipe
					// recognizer for that direction, and each matching recognizer on it, gets the
					// swipe.
					foreach (View view in ScreenView.SwipeViews())
						foreach (SwipeGestureRecognizer swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>().ToList())
							if ((swipe.Direction & direction) != 0)
								swipe.SendSwiped(view, direction);
					return null;
				}
				case "answer":
				{
					string text = Rest(line, 1).Trim();
					ShownDialog dialog = Screen.Dialogs.LastOrDefault();
					if (dialog == null)
						return "no dialog is open";
					string button = dialog.Buttons.FirstOrDefault(b => b == text) ?? dialog.Buttons.FirstOrDefault(b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase));
					if (button == null)
						return "the dialog has no button \"" + text + "\"";
					dialog.Press(button);
					return null;
				}
				case "back":
				case "pause":
				case "resume":
				case "alarm":
				case "show":
					if (words.Length != 1)
						return "usage: " + command;
					if (command == "back")
						Activities.Back();
					else if (command == "pause")
						Activities.Pause();
					else if (command == "resume")
						Activities.Resume();
					else if (command == "alarm")
						Android.StandIn.Device.FireAlarm();
					return null;
				case "broadcast":
					if (words.Length != 2)
						return "usage: broadcast ACTION";
					Android.StandIn.Device.Broadcast(words[1]);
					return null;
				case "network":
					if (words.Length != 2 || (words[1] != "on" && words[1] != "off"))
						return "usage: network on|off";
					Android.StandIn.Device.SetNetwork(words[1] == "on");
					return null;
				case "location":
					if (words.Length == 2 && (words[1] == "on" || words[1] == "off"))
					{
						Android.StandIn.Device.SetLocation(words[1] == "on");
						return null;
					}
					if (words.Length == 3)
					{
						if (!double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude))
							return "bad number: " + words[1];
						if (!double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
							return "bad number: " + words[2];
						Android.StandIn.Device.SetLocation(latitude, longitude);
						return null;
					}
					return "usage: location on|off|LAT LON";
				case "wait":
				{
					if (words.Length != 2)
						return "usage: wait SECONDS";
					if (!Seconds(words[1], out TimeSpan time))
						return "bad number: " + words[1];
					MainLooper.RunFor(time);
					return null;
				}
				default:
					return "unknown command: " + command;
			}
		}

		static string Tap(string which)
		{
			if (which.StartsWith("t"))
			{
				List<ToolbarItem> items = ScreenView.ToolbarItems();
				if (!int.TryParse(which.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out int number) || number < 1 || number > items.Count)
					return "bad number: " + which;
				((IMenuItemController)items[number - 1]).Activate();
				return null;
			}
			ShownView shown = Find(which, out string error);
			if (shown == null)
				return error;
			View view = shown.View;
			if (view is Button button)
			{
				// A finger's tap: down, up, click.
				if (!button.IsEnabled)
					return null;
				button.SendPressed();
				button.SendReleased();
				button.SendClicked();
				return null;
			}
			// Only recognizers wanting at most one tap fire, so a view that waits for a double
			// tap, which a phone could give it, never gets one here.
			List<TapGestureRecognizer> taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired <= 1).ToList();
			if (taps.Count == 0)
				return "[" + which + "] takes no tap";
			foreach (TapGestureRecognizer tap in taps)
				tap.SendTapped(view);
			return null;
		}

		static ShownView Find(string which, out string error)
		{
			List<ShownView> views = ScreenView.Views();
			error = null;
			if (!int.TryParse(which, NumberStyles.None, CultureInfo.InvariantCulture, out int number) || number < 1 || number > views.Count)
			{
				error = "bad number: " + which;
				return null;
			}
			return views[number - 1];
		}

		static bool Seconds(string text, out TimeSpan time)
		{
			time = TimeSpan.Zero;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) || seconds < 0 || seconds > 86400)
				return false;
			time = TimeSpan.FromSeconds(seconds);
			return true;
		}

		// The line after its first n words, as typed.
		static string Rest(string line, int n)
		{
			int at = 0;
			for (int i = 0; i < n; i++)
			{
				while (at < line.Length && line[at] == ' ')
					at++;
				while (at < line.Length && line[at] != ' ')
					at++;
			}
			if (at < line.Length)
				at++;
			return at < line.Length ? line.Substring(at) : "";
		}
	}

	// Counts the HttpClient requests in flight, through the handler's diagnostic events.
	class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
	{
		static int inFlight;

		public static int InFlight
		{
			get { return Volatile.Read(ref inFlight); }
		}

		public static void Start()
		{
			DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
		}

		public void OnNext(DiagnosticListener listener)
		{
			if (listener.Name == "HttpHandlerDiagnosticListener")
				listener.Subscribe(this);
		}

		public void OnNext(KeyValuePair<string, object> value)
		{
			if (value.Key == "System.Net.Http.HttpRequestOut.Start")
				Interlocked.Increment(ref inFlight);
			else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
				Interlocked.Decrement(ref inFlight);
		}

		public void OnCompleted()
		{
		}

		public void OnError(Exception error)
		{
		}
	}
}
