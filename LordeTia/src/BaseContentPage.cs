using System;
using Xamarin.Forms;

namespace LordeTia
{
	/// <summary>
	/// Base of the pages that carry the logout menu. MenuPopup raises its page's OnCancelInLogout
	/// when the user cancels the logout, and the page then closes its menu.
	/// </summary>
	public class BaseContentPage : ContentPage, ITapLock
	{
		/// <summary>
		/// Raised by the MenuPopup of this page; the page attaches its handler in OnAppearing and
		/// detaches it in OnDisappearing.
		/// </summary>
		public EventHandler OnCancelInLogout { get; set; }

		public TapLockVars TapLockVars
		{
			get; set;
		}
	}
}
