/*
 * A single view is built from ItemTemplate and reused. Its BindingContext is set to SelectedItem
 * whenever ItemsSource, SelectedItem or the template changes. A swipe only sets SelectedItem, and
 * that property's change handler rebinds the view.
 */
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace LordeTia
{
	/// <summary>
	/// Shows the selected item of ItemsSource through ItemTemplate. A left swipe selects the next
	/// item and a right swipe the previous one; the ends do not wrap.
	/// </summary>
	public class CarouselLayout : ContentView
	{
		public enum IndicatorStyleEnum
		{
			None,
			Dots
		}

		/// <summary>
		/// A new source only rebinds the view; SelectedItem is kept as it was, even if the new
		/// source does not contain it.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create (nameof (ItemsSource), typeof (IEnumerable), typeof (CarouselLayout), null,
				propertyChanged: (bindable, oldValue, newValue) => ((CarouselLayout)bindable).UpdateSelectedView ());

		/// <summary>
		/// TwoWay, so a selection made by a swipe flows back to whatever SelectedItem is bound to.
		/// </summary>
		public static readonly BindableProperty SelectedItemProperty =
			BindableProperty.Create (nameof (SelectedItem), typeof (object), typeof (CarouselLayout), null, BindingMode.TwoWay,
				propertyChanged: (bindable, oldValue, newValue) => ((CarouselLayout)bindable).UpdateSelectedView ());

		DataTemplate _itemTemplate;

		public CarouselLayout ()
		{
			var swipeRecognizer = new SwipeGestureRecognizer { Direction = SwipeDirection.Left | SwipeDirection.Right };
			swipeRecognizer.Swiped += OnSwiped;
			GestureRecognizers.Add (swipeRecognizer);
		}

		public IndicatorStyleEnum IndicatorStyle { get; set; }

		public IEnumerable ItemsSource {
			get { return (IEnumerable)GetValue (ItemsSourceProperty); }
			set { SetValue (ItemsSourceProperty, value); }
		}

		public object SelectedItem {
			get { return GetValue (SelectedItemProperty); }
			set { SetValue (SelectedItemProperty, value); }
		}

		public DataTemplate ItemTemplate {
			get { return _itemTemplate; }
			set {
				_itemTemplate = value;
				// Clearing Content makes UpdateSelectedView build a fresh view from the new
				// template instead of rebinding the old one.
				Content = null;
				UpdateSelectedView ();
			}
		}

		/// <summary>
		/// One view is made from the template and shows whichever item is selected.
		/// </summary>
		void UpdateSelectedView ()
		{
			// The view is created only when none exists, so a selection change never builds a new
			// one.
			if (Content == null && ItemTemplate != null) {
				Content = (View)ItemTemplate.CreateContent ();
			}
			if (Content != null) {
				Content.BindingContext = SelectedItem;
			}
		}

		void OnSwiped (object sender, SwipedEventArgs e)
		{
			if (ItemsSource == null) {
				return;
			}
			var items = ItemsSource.Cast<object> ().ToList ();
			// IndexOf gives -1 when SelectedItem is not in the list; then a left swipe selects the
			// first item and a right swipe does nothing.
			int index = items.IndexOf (SelectedItem);
			// With 3 items and index 2, a left swipe fails 2 < 2 and the selection stays on the
			// last item.
			if (e.Direction == SwipeDirection.Left && index < items.Count - 1) {
				SelectedItem = items [index + 1];
			} else if (e.Direction == SwipeDirection.Right && index > 0) {
				SelectedItem = items [index - 1];
			}
		}
	}
}
