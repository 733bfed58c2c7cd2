/*
 * Maps page class names to the short screen names sent to analytics. The map is created on the
 * first GetAnalyticScreenNameMapper call, and that same instance is returned afterwards.
 */
using System.Collections.Generic;

namespace LordeTia
{
	public class AnalyticScreenConstants
	{
		private static Dictionary<string, string>  analyticScreenNameMapper = null;

		public static readonly string ScreenLogin = "Login";
		public static readonly string ScreenAccount ="Account";
		public static readonly string ScreenAssetList ="List";
		public static readonly string ScreenAssetDetail ="Detail";
  		public static Dictionary<string, string> GetAnalyticScreenNameMapper(){
			if(analyticScreenNameMapper == null){
				analyticScreenNameMapper = new Dictionary<string, string>();
				// Keys are simple type names, so a lookup by typeof(AssetListPage).Name yields
				// "List".
				analyticScreenNameMapper.Add(typeof(LoginPage).Name,ScreenLogin);
				analyticScreenNameMapper.Add(typeof(AccountSelectionPage).Name,ScreenAccount);
				analyticScreenNameMapper.Add(typeof(AssetListPage).Name,ScreenAssetList);
				analyticScreenNameMapper.Add(typeof(AssetEventPage).Name,ScreenAssetDetail);
			}
			return analyticScreenNameMapper;
		}

	}
}
