/*
 * Shows the language popup without a title and, after the base handler runs, reports each non-null
 * selection to LoginPage by name with no associated object.
 */
using Xamarin.Forms;

namespace LordeTia
{
	public class LanguagePopUpView : BasePopupListView
	{
		public LanguagePopUpView() : base()
		{
			PopUpTitle.IsVisible = false;
		}

		public override void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null)
			{
				PopupListObject SelectedObject = (PopupListObject)e.SelectedItem;
				base.Handle_ItemSelected(sender, e);
				LoginPage.OnLanguageSelection(this, new PopupSelectionEventArgument(SelectedObject.Name, null));
			}
		}
	}
}
