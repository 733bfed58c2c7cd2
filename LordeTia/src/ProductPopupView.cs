/*
 * Shows the product family popup with a localized title and, after the base selection handling,
 * passes the chosen entry's name and associated object to AssetListPage.
 */
using Xamarin.Forms;

namespace LordeTia
{
	public class ProductPopupView : BasePopupListView
	{
		public ProductPopupView() : base()
		{
			PopUpTitle.Text = Language.AppLanguageResources.ProductPopupTitle;
		}


		public override void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null)
			{
				PopupListObject SelectedProduct = (PopupListObject)e.SelectedItem;
				base.Handle_ItemSelected(sender, e);
				if (SelectedProduct != null)
				{
					AssetListPage.OnProductFamilySelected(this, new PopupSelectionEventArgument(SelectedProduct.Name,SelectedProduct.AssociatedObject));
				}
			}
		}	
	}
}
