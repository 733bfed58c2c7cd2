using System.ComponentModel;

namespace LordeTia
{
	/// <summary>
	/// One entry of a popup list: the shown name, the object it stands for, and whether it is the
	/// ticked entry.
	/// </summary>
	public class PopupListObject : INotifyPropertyChanged
	{
		bool _isSelected;

		public PopupListObject (string name, object associatedObject)
		{
			Name = name;
			AssociatedObject = associatedObject;
		}

		public string Name { get; set; }

		public object AssociatedObject { get; set; }

		public bool IsSelected {
			get { return _isSelected; }
			set {
				_isSelected = value;
				OnPropertyChanged ("IsSelected");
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
