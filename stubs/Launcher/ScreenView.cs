// Part of the launcher (stands in for the phone's display and touch screen): lists what a person sees
// on the shown Forms page, numbered in tree order, and prints it with the open dialogs and the
// progress dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;
using Xamarin.Forms;

namespace Launcher
{
	// One numbered thing on the screen.
	class ShownView
	{
		public View View;
		public string Text;
	}

	static class ScreenView
	{
		public static Page Page
		{
			get { return FormsHost.CurrentPage; }
		}

		public static List<ToolbarItem> ToolbarItems()
		{
			var items = new List<ToolbarItem>();
			Page page = Page;
			if (page == null)
				return items;
			// The bar shows the navigation page's items and the shown page's.
			if (FormsHost.App.MainPage is NavigationPage navigation && navigation != page)
				items.AddRange(navigation.ToolbarItems);
			items.AddRange(page.ToolbarItems);
			return items;
		}

		public static List<ShownView> Views()
		{
			var views = new List<ShownView>();
			Page page = Page;
			if (page != null)
				Walk(page, views);
			return views;
		}

		// The visible views that take a swipe.
		public static List<View> SwipeViews()
		{
			var views = new List<View>();
			Page page = Page;
			if (page != null)
				WalkAll(page, views);
			return views;
		}

		static void WalkAll(Element element, List<View> views)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				return;
			if (element is View view && view.GestureRecognizers.OfType<SwipeGestureRecognizer>().Any())
				views.Add(view);
			// Views inside a list's rows are not searched, so a swipe recognizer on a row's
			// content gets no swipe here, though a finger could reach it on a phone.
			if (element is ListView)
				return;
			foreach (Element child in ((IElementController)element).LogicalChildren)
				WalkAll(child, views);
		}

		static void Walk(Element element, List<ShownView> views)
		{
			// Only IsVisible hides a view: one scrolled off, covered or of zero size is still
			// listed and can be tapped, unlike on a phone.
			if (element is VisualElement visual && !visual.IsVisible)
				return;
			View view = element as View;
			string tap = view != null && HasTap(view) ? " (tap)" : "";
			switch (element)
			{
				// Every row is listed, not just those a phone's screen would fit.
				case ListView list:
					views.Add(new ShownView { View = list, Text = "List: " + Rows(list) });
					return;
				case Button button:
					views.Add(new ShownView { View = button, Text = "Button " + Quote(button.Text) + Disabled(button) + tap });
					return;
				case Entry entry:
					views.Add(new ShownView { View = entry, Text = "Entry " + Quote(entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text) + " placeholder " + Quote(entry.Placeholder) + Disabled(entry) + tap });
					return;
				case SearchBar search:
					views.Add(new ShownView { View = search, Text = "SearchBar " + Quote(search.Text) + " placeholder " + Quote(search.Placeholder) + Disabled(search) + tap });
					return;
				case Editor editor:
					views.Add(new ShownView { View = editor, Text = "Editor " + Quote(editor.Text) + " placeholder " + Quote(editor.Placeholder) + Disabled(editor) + tap });
					return;
				case Label label:
					views.Add(new ShownView { View = label, Text = "Label " + Quote(LabelText(label)) + tap });
					return;
				case Image image:
					// An image with no tap is left out, though a phone shows it.
					if (tap != "")
						views.Add(new ShownView { View = image, Text = "Image " + Quote(ImageName(image.Source)) + tap });
					return;
			}
			if (tap != "")
			{
				string inner = Inner(view);
				views.Add(new ShownView { View = view, Text = view.GetType().Name + (inner == "" ? "" : " " + Quote(inner)) + tap });
			}
			foreach (Element child in ((IElementController)element).LogicalChildren)
				Walk(child, views);
		}

		static bool HasTap(View view)
		{
			return view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
		}

		static string Disabled(VisualElement visual)
		{
			return visual.IsEnabled ? "" : " (disabled)";
		}

		// What a layout that takes a tap shows: its labels' texts, else its images.
		static string Inner(Element element)
		{
			var texts = new List<string>();
			Texts(element, texts, false);
			if (texts.Count == 0)
				Texts(element, texts, true);
			return string.Join(" / ", texts);
		}

		static void Texts(Element element, List<string> texts, bool images)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				return;
			if (!images && element is Label label && !string.IsNullOrEmpty(LabelText(label)))
				texts.Add(LabelText(label));
			else if (!images && element is Button button && !string.IsNullOrEmpty(button.Text))
				texts.Add(button.Text);
			else if (images && element is Image image && image.Source != null)
				texts.Add(ImageName(image.Source));
			foreach (Element child in ((IElementController)element).LogicalChildren)
				Texts(child, texts, images);
		}

		static string LabelText(Label label)
		{
			return label.Text ?? label.FormattedText?.ToString();
		}

		static string ImageName(ImageSource source)
		{
			switch (source)
			{
				case FileImageSource file:
					return file.File;
				case UriImageSource uri:
					return uri.Uri?.ToString();
				case null:
					return "";
				default:
					return source.GetType().Name;
			}
		}

		public static List<Cell> Cells(ListView list)
		{
			var cells = new List<Cell>();
			var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
			for (int i = 0; i < items.Count; i++)
				cells.Add(items[i]);
			return cells;
		}

		static string Rows(ListView list)
		{
			List<Cell> cells = Cells(list);
			if (cells.Count == 0)
				return "(empty)";
			var rows = new List<string>();
			for (int i = 0; i < cells.Count; i++)
				rows.Add(i + " " + Quote(RowText(cells[i])));
			return string.Join(" | ", rows);
		}

		static string RowText(Cell cell)
		{
			var texts = new List<string>();
			switch (cell)
			{
				case TextCell text:
					if (!string.IsNullOrEmpty(text.Text))
						texts.Add(text.Text);
					if (!string.IsNullOrEmpty(text.Detail))
						texts.Add(text.Detail);
					break;
				case ViewCell view:
					if (view.View != null)
						Texts(view.View, texts, false);
					break;
			}
			return string.Join(" / ", texts);
		}

		static string Quote(string text)
		{
			return "\"" + (text ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n") + "\"";
		}

		public static void Print()
		{
			Page page = Page;
			var lines = new List<string>();
			if (page == null)
				lines.Add("== (no page)");
			else
			{
				FormsHost.Render(page);
				lines.Add("== " + (page.Title ?? "") + " (" + page.GetType().Name + ")");
				List<ToolbarItem> items = ToolbarItems();
				for (int i = 0; i < items.Count; i++)
					lines.Add("  [t" + (i + 1) + "] toolbar " + items[i].Text);
				List<ShownView> views = Views();
				for (int i = 0; i < views.Count; i++)
					lines.Add("  [" + (i + 1) + "] " + views[i].Text);
			}
			foreach (ShownDialog dialog in Screen.Dialogs)
				lines.Add("!! " + dialog.Kind + " " + dialog.Title + ": " + dialog.Message + string.Concat(dialog.Buttons.Select(b => " [" + b + "]")));
			if (Screen.ProgressTitle != null)
				lines.Add(".. " + Screen.ProgressTitle);
			Screen.Print(string.Join(Environment.NewLine, lines));
		}
	}
}
