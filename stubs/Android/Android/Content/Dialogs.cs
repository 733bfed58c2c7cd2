// Stands in for Android.Content's dialog types: the button ids and the click arguments.
using System;

namespace Android.Content
{
	public enum DialogButtonType
	{
		Negative = -2,
		Positive = -1
	}

	public class DialogClickEventArgs : EventArgs
	{
	}
}
