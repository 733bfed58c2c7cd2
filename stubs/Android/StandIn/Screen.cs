// Stands in for what a person sees on the phone beside the Forms page: the open dialogs (Forms
// alerts and Android AlertDialogs), the progress dialog's title, and one-line notes such as an
// opened address or a started system screen.
using System;
using System.Collections.Generic;

namespace Android.StandIn
{
	public class ShownDialog
	{
		// "ALERT" (Forms DisplayAlert) or "DIALOG" (Android AlertDialog)
		public string Kind;
		public string Title;
		public string Message;
		// in print order: accept/positive first, then cancel/negative
		public List<string> Buttons;
		// presses the button with that text; the dialog leaves Screen.Dialogs
		public Action<string> Press;
	}

	public static class Screen
	{
		static readonly List<ShownDialog> dialogs = new List<ShownDialog>();
		static readonly object printGate = new object();

		// the open dialogs, oldest first
		public static List<ShownDialog> Dialogs
		{
			get { return dialogs; }
		}

		// non-null while a progress dialog shows
		public static string ProgressTitle { get; set; }

		public static void Print(string line)
		{
			lock (printGate)
			{
				Console.WriteLine(line);
				Console.Out.Flush();
			}
		}
	}
}
