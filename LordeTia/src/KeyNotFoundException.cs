using System;

namespace LordeTia
{
	/// <summary>
	/// Thrown by the UserDefaultsHandler getters when nothing is stored under the key. It lives in
	/// LordeTia, so inside this namespace the name means this class and not the one in
	/// System.Collections.Generic.
	/// </summary>
	public class KeyNotFoundException : FENNODEXOperatorAppException
	{
		#region Constructors

		/// <summary>
		/// Fixed English text.
		/// </summary>
		public static readonly string error = "Key not found";

		public KeyNotFoundException ()
		{
		}

		public KeyNotFoundException (string message)
			: base (message)
		{
		}

		public KeyNotFoundException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}
}
