// Stands in for Android.OS.Bundle: the saved state handed to OnCreate. The stand-in never saves
// state, so activities always get null; the type is only passed along.
namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
	}
}
