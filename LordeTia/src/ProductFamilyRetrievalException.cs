using System;

namespace LordeTia
{
	public class ProductFamilyRetrievalException : FENNODEXOperatorAppException
	{
		#region Constructors

		/// <summary>
		/// Fixed English text; the resources hold no product family message.
		/// </summary>
		public static readonly string ProductListEmptyError = "Product family list is empty";

		public ProductFamilyRetrievalException ()
		{
		}

		public ProductFamilyRetrievalException (string message)
			: base (message)
		{
		}

		public ProductFamilyRetrievalException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}
}
