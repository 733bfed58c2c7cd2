using System;
using Xamarin.Forms;

namespace LordeTia
{
	/// <summary>
	/// Base of the pages that carry the logout menu. MenuPopup raises OnCancelInLogout when the
	/// user cancels the logout, and the page showing then closes its menu.
	/// </summary>
	public class BaseContentPage : ContentPage, ITapLock
	{
		/// <summary>
		/// Static, like the other page events: each page attaches its handler in OnAppearing and
		/// detaches it in OnDisappearing.
		/// </summary>
		public static EventHandler OnCancelInLogout { get; set; }

		public TapLockVars TapLockVars
		{
			get; set;
		}
	}
}
