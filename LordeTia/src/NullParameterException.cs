using System;

namespace LordeTia
{
	public class NullParameterException : FENNODEXOperatorAppException
	{
		#region Constructors

		/// <summary>
		/// Fixed English text, thrown by the UserDefaultsHandler setters for a null or empty value.
		/// </summary>
		public static readonly string errorMessage = "Parameter is null or empty";

		public NullParameterException ()
		{
		}

		public NullParameterException (string message)
			: base (message)
		{
		}

		public NullParameterException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}
}
