using System;

namespace LordeTia
{
	/// <summary>
	/// Base of the app's own exceptions; callers show GetMessage() to the user.
	/// </summary>
	public class FENNODEXOperatorAppException : Exception
	{
		#region Constructors

		public FENNODEXOperatorAppException ()
		{
		}

		public FENNODEXOperatorAppException (string message)
			: base (message)
		{
		}

		public FENNODEXOperatorAppException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion

		public string GetMessage ()
		{
			return Message;
		}
	}
}
