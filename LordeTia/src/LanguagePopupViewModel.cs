/*
 * Builds the popup list from plain language names and can mark a previously chosen one as
 * selected.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LordeTia
{
	public class LanguagePopupViewModel : BasePopupViewModel
	{
		public LanguagePopupViewModel(List<string> languageStrings)
		{
			SetLanguageStrings(languageStrings);
		}

		private void SetLanguageStrings(List<string> languageStrings)
		{
			// Each name becomes an entry with no associated object, and a null list makes Select
			// throw ArgumentNullException.
			IEnumerable<PopupListObject> popupList = languageStrings.Select(language => new PopupListObject(language, null));
			PopupListSource = new ObservableCollection<PopupListObject>(popupList);
		}

		public PopupListObject SetPreviousSelection(string languageSelected)
		{
			// Marks the first entry whose name matches and returns it, or returns null with
			// nothing marked.
			PopupListObject selected = PopupListSource.FirstOrDefault(x => x.Name == languageSelected);
			if (selected != null)
			{
				selected.IsSelected = true;
			}
			return selected;
		}
	}
}
