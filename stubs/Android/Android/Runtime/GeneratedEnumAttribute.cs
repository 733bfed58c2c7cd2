// Stands in for Android.Runtime.GeneratedEnumAttribute: the binding's mark on a parameter whose
// int constants were made an enum. It marks and does nothing.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}
}
