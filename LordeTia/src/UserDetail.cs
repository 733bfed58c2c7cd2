/*
 * User session record filled from the identity and token responses and stored as the single
 * UserDetail row. UpdateTokenDetails refreshes its token fields.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using SQLite.Net.Attributes;

namespace LordeTia
{
	public class UserDetail
	{
		
		public string email { get; set; }

		public string refresh_token { get; set; }
	
		public string access_token { get; set; }
		
		public string expires_in { get; set; }
		
		public string fname { get; set; }
	
		public string lname { get; set; }
		
		public string uuid { get; set; }
		
		public UserDetail ()
		{
		}
		/// <summary>
		/// Copies only the refresh token, access token and expiry. Name, email and uuid stay as
		/// they were.
		/// </summary>
		public void UpdateTokenDetails(UserDetail userDetail)
        {
			refresh_token = userDetail.refresh_token; 
			access_token = userDetail.access_token; 
			expires_in = userDetail.expires_in;
        }
	}
}
