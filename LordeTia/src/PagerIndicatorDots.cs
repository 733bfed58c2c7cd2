/*
 * Draws a centered horizontal row of BoxView dots for a pager. A new ItemsSource rebuilds one dot
 * per item, and a new SelectedItem sets the dots' opacity.
 */
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace LordeTia
{
	/// <summary>
	/// One dot per item of ItemsSource; the selected item's dot is shown full and the others faded.
	/// </summary>
	public class PagerIndicatorDots : StackLayout
	{
		/// <summary>
		/// Only a new ItemsSource value rebuilds the dots, null included. Adding to or removing
		/// from the same collection leaves them as they were.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create (nameof (ItemsSource), typeof (IEnumerable), typeof (PagerIndicatorDots), null,
				propertyChanged: (bindable, oldValue, newValue) => ((PagerIndicatorDots)bindable).CreateDots ());

		public static readonly BindableProperty SelectedItemProperty =
			BindableProperty.Create (nameof (SelectedItem), typeof (object), typeof (PagerIndicatorDots), null,
				propertyChanged: (bindable, oldValue, newValue) => ((PagerIndicatorDots)bindable).MarkSelectedDot ());

		public PagerIndicatorDots ()
		{
			Orientation = StackOrientation.Horizontal;
			HorizontalOptions = LayoutOptions.Center;
		}

		/// <summary>
		/// DotSize and DotColor are read only while dots are built, so set them before ItemsSource.
		/// </summary>
		public double DotSize { get; set; }

		public Color DotColor { get; set; }

		public IEnumerable ItemsSource {
			get { return (IEnumerable)GetValue (ItemsSourceProperty); }
			set { SetValue (ItemsSourceProperty, value); }
		}

		public object SelectedItem {
			get { return GetValue (SelectedItemProperty); }
			set { SetValue (SelectedItemProperty, value); }
		}

		void CreateDots ()
		{
			Children.Clear ();
			if (ItemsSource != null) {
				foreach (object item in ItemsSource) {
					Children.Add (new BoxView {
						WidthRequest = DotSize,
						HeightRequest = DotSize,
						Color = DotColor,
						VerticalOptions = LayoutOptions.Center,
					});
				}
			}
			MarkSelectedDot ();
		}

		void MarkSelectedDot ()
		{
			if (ItemsSource == null) {
				return;
			}
			var items = ItemsSource.Cast<object> ().ToList ();
			for (int i = 0; i < Children.Count && i < items.Count; i++) {
				// Object == compares references, so an equal but distinct selected item marks no
				// dot. With three items and the second selected, the opacities are 0.3, 1, 0.3.
				Children [i].Opacity = items [i] == SelectedItem ? 1 : 0.3;
			}
		}
	}
}
