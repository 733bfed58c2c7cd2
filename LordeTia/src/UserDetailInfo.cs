/*
 * Wrapper for the identity response: a status code, metadata and the user.
 */
using Newtonsoft.Json;

namespace LordeTia
{
	public class UserDetailInfo
	{
		public int status { get; set; }
		
		public Metadata metadata { get; set; }

		public UserDetail user{ get; set; }

		public UserDetailInfo ()
		{
		}
	}
}
