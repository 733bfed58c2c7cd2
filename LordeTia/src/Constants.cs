/*
 * Holds the fixed strings used by the rest of the app: the API base address and request paths,
 * form field names, resource and folder names, and a header name. baseURL ends in a slash and most
 * request paths do not start with one. TidUrl and forgotPasswordURL are absolute addresses
 * instead.
 */
namespace LordeTia
{
	public static class Constants
	{
		public static readonly string baseURL = "https://api.operator.example/";
		public static readonly string accessTokenUrl = "token";
		public static readonly string UserDetailUrl = "t/operator.example/vsp-identityapi/v1/identities/me";
		public static readonly string TidUrl = "http://backend.example/parse/users/";
		public static readonly string CustomerAPIUrl = "t/operator.example/fennodex-customerservice/1.0/customers/me";
		public static readonly string SyncEventAPIUrl = "t/operator.example/fennodex-unifiedproductivity/1.0/productivity/cycleevents/manual";
		/// <summary>
		/// The names ending in Key, and refreshToken, are standard OAuth2 token-request field
		/// names.
		/// </summary>
		public static readonly string grantTypeKey = "grant_type";
		public static readonly string usernameKey = "username";
		public static readonly string refreshToken = "refresh_token";
		public static readonly string passwordKey = "password";
		public static readonly string clientIdKey = "client_id";
		public static readonly string clientSecretKey = "client_secret";
		public static readonly string assetRetrivalURL = "t/operator.example/fennodex-unifiedproductivity/1.0/productivity/asset/list";
		/// <summary>
		/// The query string ends with an empty lang parameter.
		/// </summary>
		public static readonly string forgotPasswordURL = "https://identity.operator.example/identity/main/forgotpassword.htm?tenant=null&sp=YOUR_APPLICATION_ID&application=YOUR_APPLICATION_ID&lang=";
		/// <summary>
		/// Manifest resource name that LoadProductFamilyDetails opens from the assembly, so it has
		/// to match the embedded file's resource name.
		/// </summary>
		public static readonly string ProductFamilyJsonFile = "LordeTia.ProductFamilyJson.txt";
		public static readonly string logDirectory = "LordeTia/LogDirectory";
		public static readonly string CaterpillarMakeCode = "CAT"; 
		public static readonly string CustomerUIDHeaderType = "X-VisionLink-CustomerUid";
	}
}
