using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeTia.Language;

namespace LordeTia
{
	/// <summary>
	/// The product family popup: ALL first, then each family by its translated name with the raw
	/// type name as its object.
	/// </summary>
	public class PopupViewModel : BasePopupViewModel
	{
		public PopupViewModel (List<string> productFamilies)
		{
			SetProductFamilies (productFamilies);
		}

		private void SetProductFamilies (List<string> productFamilies)
		{
			PopupListObject allFamilies = new PopupListObject (AppLanguageResources.ALL, StringConstants.ALLProductFamily);
			// ALL is the selection until the user picks a family.
			allFamilies.IsSelected = true;

			List<PopupListObject> popupList = new List<PopupListObject> () { allFamilies };
			// Type names have spaces replaced by underscores before translation, as in
			// AssetListViewModel, so the names shown match the list's filter.
			popupList.AddRange (productFamilies.Select (family => new PopupListObject (LanguageTranslatorHelper.GetTranslatedStringForCurrentLocale (family.Replace (" ", "_")), family)));
			PopupListSource = new ObservableCollection<PopupListObject> (popupList);
		}

		public PopupListObject GetSelectedProductFamilyListObject ()
		{
			return PopupListSource.FirstOrDefault (x => x.IsSelected);
		}
	}
}
