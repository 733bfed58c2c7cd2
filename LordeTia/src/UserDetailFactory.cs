/*
 * Builds UserDetail objects from two kinds of response: a wrapped identity response with a status,
 * and a plain token response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace LordeTia
{
	public static class UserDetailFactory
	{
		public static UserDetail getUserInfo(string json)
		{
			if (json == null) {
				throw new NullJsonResponseException (NullJsonResponseException.error);
			}

			UserDetailInfo userDetailInfo = JsonConvert.DeserializeObject<UserDetailInfo>(json);

			// The status is checked only when the wrapper parsed, so a JSON null falls through to
			// the missing-user error below.
			if (userDetailInfo != null && userDetailInfo.status != (int)StatusCode.SUCCESSS) {
				throw new ResponseUnsuccesfulException ();
			}

			if (userDetailInfo == null || userDetailInfo.user == null) {
				throw new UserInformationRetrievalUnsuccessfulException (UserInformationRetrievalUnsuccessfulException.UserInfoError);
			}
			return userDetailInfo.user;
		}

		/// <summary>
		/// The token response is read straight into UserDetail, so the name, email and uuid fields
		/// stay null.
		/// </summary>
		public static UserDetail getAccessToken(string json)
		{
			if (json == null) {
				throw new NullJsonResponseException (NullJsonResponseException.error);
			}
			UserDetail accessTokenResult = JsonConvert.DeserializeObject<UserDetail>(json);
			if (accessTokenResult == null) {
				throw new UserInformationRetrievalUnsuccessfulException (UserInformationRetrievalUnsuccessfulException.accessTokenError);
			}
			return accessTokenResult;
		}
	}
}
