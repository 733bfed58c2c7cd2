/*
 * Binding context for BasePopupListView's list. PropertyChanged fires only when PopupListSource is
 * replaced as a whole. Entries added or removed later are reported by the ObservableCollection
 * itself.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LordeTia
{
	/// <summary>
	/// Binding context of a popup list; BasePopupListView shows PopupListSource.
	/// </summary>
	public class BasePopupViewModel : INotifyPropertyChanged
	{
		ObservableCollection<PopupListObject> _popupListSource;

		public ObservableCollection<PopupListObject> PopupListSource {
			get { return _popupListSource; }
			set {
				_popupListSource = value;
				OnPropertyChanged ("PopupListSource");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged (string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
			}
		}
	}
}
