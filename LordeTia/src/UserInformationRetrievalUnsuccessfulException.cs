/*
 * An application exception with two localized message texts for failures to get user information
 * or an access token.
 */
using System;
using LordeTia.Language;

namespace LordeTia
{
	public class UserInformationRetrievalUnsuccessfulException : FENNODEXOperatorAppException
	{
		#region Constructors

		public UserInformationRetrievalUnsuccessfulException ()
		{
		}

		/// <summary>
		/// Both texts are read from AppLanguageResources on each get, so they follow the resources'
		/// current language.
		/// </summary>
		public static String UserInfoError {
			get { return AppLanguageResources.UserInfoError; }
		}

		public static String accessTokenError {
			get { return AppLanguageResources.accessTokenError; }
		}

		public UserInformationRetrievalUnsuccessfulException (string message)
			: base (message)
		{
		}

		public UserInformationRetrievalUnsuccessfulException (string message, Exception inner)
			: base (message, inner)
		{
		}

		#endregion
	}
}
