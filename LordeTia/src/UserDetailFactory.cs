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

			UserDetailInfo resultString = JsonConvert.DeserializeObject<UserDetailInfo>(json);

			if (resultString != null && resultString.status != 200) {
				throw new ResponseUnsuccesfulException ();
			}

			if (resultString == null || resultString.user == null) {
				throw new UserInformationRetrievalUnsuccessfulException (UserInformationRetrievalUnsuccessfulException.UserInfoError);
			}
			return resultString.user;
		}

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
