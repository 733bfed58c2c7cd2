/*
 * Parses the product-family JSON array. Null input, a JSON null or an empty array throws, so
 * callers get either a non-empty list or an exception.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LordeTia
{
	public static class ProductFamilyFactory
	{
		public static List<ProductFamily> GetProductFamily(string json)
		{
			if (json == null) {
				throw new NullJsonResponseException ();
			}

			List<ProductFamily> productFamilyResult = JsonConvert.DeserializeObject<List<ProductFamily>>(json);
			if (productFamilyResult == null || productFamilyResult.Count == 0) {
				throw new ProductFamilyRetrievalException (ProductFamilyRetrievalException.ProductListEmptyError);
			}
			return productFamilyResult;
		}
	}
}
