/*
 * Turns an asset-list JSON response into Asset objects and fills their defaults before they are
 * stored. A null string and an empty array both throw. The JSON literal null deserializes to null
 * and is returned as is.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using Xamarin.Forms;
using System.Globalization;

namespace LordeTia
{
	public static class AssetListFactory
	{
		public static List<Asset> getAssetList(string json)
		{
			if (json == null) {
				throw new NullJsonResponseException ();
			}
				
			List<Asset> assetList = JsonConvert.DeserializeObject<List<Asset>>(json);
			if (assetList != null && assetList.Count ==0){
				throw new AssetRetrievalUnsuccessfulException (AssetRetrievalUnsuccessfulException.assetListEmptyError);
			}

			// Every asset gets these defaults: a null type becomes "UNASSIGNED", a null name
			// becomes "-", and Count starts at "0". A target such as "12.7" is parsed with the
			// invariant culture (dot as decimal sign), truncated by the int cast to 12, and stored
			// as "12". A null target stays null.
			if(assetList != null && assetList.Count >0)
			{
				assetList = assetList.Select(x => { 
					x.AssetTypeName = x.AssetTypeName == null ? "UNASSIGNED": x.AssetTypeName;
					x.AssetName = x.AssetName == null ? "-" : x.AssetName;
					x.Count = "0";
					x.TargetCount = x.TargetCount != null ? ((int) Convert.ToDouble(x.TargetCount, CultureInfo.InvariantCulture)).ToString():x.TargetCount;

					return x; }).ToList();
			}
			
			return assetList;
		}
	}
}
