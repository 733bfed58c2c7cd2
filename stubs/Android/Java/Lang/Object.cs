// Stands in for Mono.Android's Java.Lang.Object: the base of the Java-side objects that the head
// derives from or gets back from Context.GetSystemService. It carries nothing here.
namespace Java.Lang
{
	public class Object
	{
	}
}
