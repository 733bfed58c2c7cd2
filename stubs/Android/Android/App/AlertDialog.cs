// Stands in for Android.App.AlertDialog and its Builder: a shown dialog is listed in
// Android.StandIn.Screen.Dialogs (Kind "DIALOG") with its title, message and buttons, positive
// first; pressing a button runs its handler and closes the dialog. The back key closes a
// cancelable one (Activities.Back), and the dialogs of an activity close with it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.App
{
	public class AlertDialog : Java.Lang.Object
	{
		class DialogButton
		{
			public int Which;
			public string Text;
			public EventHandler<DialogClickEventArgs> Handler;
		}

		// the dialogs showing now, oldest first
		internal static readonly List<AlertDialog> Showing = new List<AlertDialog>();

		internal readonly Context Owner;
		internal string Title;
		internal string Message;
		internal bool Cancelable = true;
		readonly List<DialogButton> buttons = new List<DialogButton>();
		ShownDialog entry;
		bool showing;

		protected AlertDialog(Context context)
		{
			Owner = context;
		}

		public bool IsShowing
		{
			get { return showing; }
		}

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		// A later button with the same id replaces the earlier one.
		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons.RemoveAll(b => b.Which == whichButton);
			buttons.Add(new DialogButton { Which = whichButton, Text = text, Handler = handler });
			// positive (-1) before negative (-2)
			buttons.Sort((a, b) => b.Which.CompareTo(a.Which));
		}

		// Whether the dialog is listed in Screen.Dialogs when it has no buttons.
		internal virtual bool ListedWithoutButtons
		{
			get { return true; }
		}

		public virtual void Show()
		{
			if (showing)
				return;
			showing = true;
			Showing.Add(this);
			if (buttons.Count == 0 && !ListedWithoutButtons)
				return;
			var texts = new List<string>();
			foreach (var button in buttons)
				texts.Add(button.Text);
			entry = new ShownDialog { Kind = "DIALOG", Title = Title, Message = Message, Buttons = texts, Press = Press };
			Screen.Dialogs.Add(entry);
		}

		public virtual void Dismiss()
		{
			if (!showing)
				return;
			showing = false;
			Showing.Remove(this);
			if (entry != null)
				Screen.Dialogs.Remove(entry);
			entry = null;
		}

		// The handler runs first, then the dialog closes, as Android's button does.
		void Press(string text)
		{
			var button = buttons.Find(b => b.Text == text);
			if (button == null)
				throw new ArgumentException("the dialog has no button \"" + text + "\"");
			if (button.Handler != null)
				button.Handler(this, new DialogClickEventArgs());
			Dismiss();
		}

		// the back key
		internal void Cancel()
		{
			if (Cancelable)
				Dismiss();
		}

		public class Builder
		{
			readonly AlertDialog dialog;

			public Builder(Context context)
			{
				dialog = new AlertDialog(context);
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				dialog.SetCancelable(cancelable);
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.SetButton((int)DialogButtonType.Positive, text, handler);
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.SetButton((int)DialogButtonType.Negative, text, handler);
				return this;
			}

			// Each dialog made gets what the builder was told so far.
			public AlertDialog Create()
			{
				var created = new AlertDialog(dialog.Owner);
				created.Title = dialog.Title;
				created.Message = dialog.Message;
				created.Cancelable = dialog.Cancelable;
				created.buttons.AddRange(dialog.buttons);
				return created;
			}

			public AlertDialog Show()
			{
				var created = Create();
				created.Show();
				return created;
			}
		}
	}
}
