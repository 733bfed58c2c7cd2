// Stands in for Android.Content.PM's ConfigChanges and ScreenOrientation, as [Activity] names them.
using System;

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024
	}

	public enum ScreenOrientation
	{
		Portrait = 1
	}
}
