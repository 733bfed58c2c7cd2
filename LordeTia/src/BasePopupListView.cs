using Xamarin.Forms;

namespace LordeTia
{
	/// <summary>
	/// A titled list popup bound to a BasePopupViewModel's PopupListSource. The chosen entry is
	/// ticked; subclasses override Handle_ItemSelected to pass the choice on.
	/// </summary>
	public class BasePopupListView : ContentView
	{
		protected Label PopUpTitle;
		protected ListView PopupListView;

		/// <summary>
		/// The ticked entry; the page sets it to the starting selection, and a new choice unticks
		/// it.
		/// </summary>
		public PopupListObject prevSelected;

		public BasePopupListView ()
		{
			BackgroundColor = Color.White;

			PopUpTitle = new Label {
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness (10),
			};

			PopupListView = new ListView {
				ItemTemplate = new DataTemplate (CreateRow),
			};
			PopupListView.SetBinding (ListView.ItemsSourceProperty, "PopupListSource");
			PopupListView.ItemSelected += Handle_ItemSelected;

			Content = new StackLayout {
				Children = { PopUpTitle, PopupListView }
			};
		}

		static ViewCell CreateRow ()
		{
			var nameLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
			nameLabel.SetBinding (Label.TextProperty, "Name");

			var tickImage = new Image { Source = UIConstants.TickIcon, VerticalOptions = LayoutOptions.Center };
			tickImage.SetBinding (IsVisibleProperty, "IsSelected");

			return new ViewCell {
				View = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness (10, 0),
					Children = { nameLabel, tickImage }
				}
			};
		}

		/// <summary>
		/// Moves the tick to the chosen entry and clears the list's selection, so the same entry
		/// can be chosen again. Clearing raises ItemSelected once more with a null item.
		/// </summary>
		public virtual void Handle_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null) {
				if (prevSelected != null) {
					prevSelected.IsSelected = false;
				}
				prevSelected = (PopupListObject)e.SelectedItem;
				prevSelected.IsSelected = true;
				PopupListView.SelectedItem = null;
			}
		}
	}
}
