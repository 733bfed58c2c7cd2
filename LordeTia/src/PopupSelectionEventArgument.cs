using System;

namespace LordeTia
{
	/// <summary>
	/// Carries the chosen entry's name and its associated object from a popup to its page.
	/// </summary>
	public class PopupSelectionEventArgument : EventArgs
	{
		public string selectionName;
		public object associatedObject;

		public PopupSelectionEventArgument (string selectionName, object associatedObject)
		{
			this.selectionName = selectionName;
			this.associatedObject = associatedObject;
		}
	}
}
